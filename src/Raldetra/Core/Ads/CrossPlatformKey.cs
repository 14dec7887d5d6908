/*
 * Pairs two strings, one for Android and one for iOS, in a serializable struct so both can be set
 * in the Unity inspector or through the constructor. The constructor assigns both fields in one
 * step, and the public fields can also be written directly afterwards.
 */
using System;
using UnityEngine;
namespace Raldetra.Core.Ads
{
	[Serializable]
	public struct CrossPlatformKey
	{
		public CrossPlatformKey(string android, string ios)
		{
			m_androidKey = android;
			m_iosKey = ios;
		}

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

		public void Check(string android, string ios)
		{
			CheckKey(m_androidKey, android, nameof(m_androidKey));
			CheckKey(m_iosKey, ios, nameof(m_iosKey));
		}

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
		public string m_androidKey;

		public string m_iosKey;
	}
}
