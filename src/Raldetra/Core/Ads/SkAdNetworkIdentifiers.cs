/*
 * Keeps an editor-created asset that holds a serialized list of ad-network identifier strings,
 * edited in the Unity inspector.
 */
using System;
using System.Collections.Generic;
using Il2CppDummyDll;
using UnityEngine;
namespace Raldetra.Core.Ads
{
	[Token(Token = "0x200003F")]
	[CreateAssetMenu]
	public class SkAdNetworkIdentifiers : ScriptableObject
	{
		/// <summary>
		/// Private but serialized, so Unity fills it from the asset's saved data and no other code
		/// sees it.
		/// </summary>
		[Token(Token = "0x4000094")]
		[SerializeField]
		[FieldOffset(Offset = "0xC")]
		private List<string> m_skAdNetworkIdentifiers;
	}
}
