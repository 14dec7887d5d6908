/*
 * Pairs two strings, one for Android and one for iOS, in a serializable struct so both can be set
 * in the Unity inspector or through the constructor. The constructor assigns both fields in one
 * step, and the public fields can also be written directly afterwards.
 */
using System;
using Il2CppDummyDll;
using UnityEngine;
namespace Raldetra.Core.Ads
{
	[Serializable]
	[Token(Token = "0x200003E")]
	public struct CrossPlatformKey
	{
		[Token(Token = "0x600012F")]
		[Address(RVA = "0x1BF50D8", Offset = "0x1BF50D8", VA = "0x1BF50D8")]
		public CrossPlatformKey(string android, string ios)
		{
			m_androidKey = android;
			m_iosKey = ios;
		}

		[Token(Token = "0x6000130")]
		[Address(RVA = "0x1BF50E0", Offset = "0x1BF50E0", VA = "0x1BF50E0")]
		public string GetKey()
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android:
					return m_androidKey;
				case RuntimePlatform.IPhonePlayer:
					return m_iosKey;
				default:
					return string.Empty;
			}
		}

		[Token(Token = "0x6000131")]
		[Address(RVA = "0x1BF5104", Offset = "0x1BF5104", VA = "0x1BF5104")]
		public void Check(string android, string ios)
		{
			CheckKey(m_androidKey, android, nameof(m_androidKey));
			CheckKey(m_iosKey, ios, nameof(m_iosKey));
		}

		[Token(Token = "0x6000132")]
		[Address(RVA = "0x1BF518C", Offset = "0x1BF518C", VA = "0x1BF518C")]
		private static void CheckKey(string configKey, string checkWithKey, string name)
		{
			if (configKey == checkWithKey)
				Debug.Log($"{name} is match.");
			else
				Debug.LogError($"{name} is not match. [Config: {configKey}] != [Project Setting: {checkWithKey}]");
		}

		/// <summary>
		/// Public and serialized, so an inspector edit and the constructor both write this same
		/// value.
		/// </summary>
		[Token(Token = "0x4000092")]
		[FieldOffset(Offset = "0x0")]
		public string m_androidKey;

		[Token(Token = "0x4000093")]
		[FieldOffset(Offset = "0x4")]
		public string m_iosKey;
	}
}
