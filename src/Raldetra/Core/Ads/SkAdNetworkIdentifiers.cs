/*
 * Keeps an editor-created asset that holds a serialized list of ad-network identifier strings,
 * edited in the Unity inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Raldetra.Core.Ads
{
	[CreateAssetMenu]
	public class SkAdNetworkIdentifiers : ScriptableObject
	{
		/// <summary>
		/// Private but serialized, so Unity fills it from the asset's saved data and no other code
		/// sees it.
		/// </summary>
		[SerializeField]
		private List<string> m_skAdNetworkIdentifiers;
	}
}
