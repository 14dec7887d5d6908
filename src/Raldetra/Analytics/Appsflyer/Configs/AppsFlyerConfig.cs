/*
 * Holds AppsFlyer settings as an editor-created asset: a cross-platform developer key, an id pair
 * chosen by runtime platform, and a debug flag. The manager reads the key and id at startup, and
 * Check lets setup code compare the stored ids with the project's own values, logging each result.
 */
using Raldetra.Core;
using Raldetra.Core.Ads;
using UnityEngine;

namespace Raldetra.Analytics.Appsflyer.Configs
{
    [CreateAssetMenu(fileName = "AppsFlyerConfig", menuName = ConfigurationHelper.menuName + "Logger/AppsFlyerConfig")]
    public class AppsFlyerConfig : ScriptableObject
    {
        [SerializeField]
        public CrossPlatformKey Key;

        [SerializeField]
        public ApplicationId AppId;

		[SerializeField]
		bool m_isDebugging;
		public bool IsDebugging => m_isDebugging;

		[System.Serializable]
		public struct ApplicationId
        {
            [SerializeField]
            private string m_bundleId;
            [SerializeField]
            private string m_appstoreAppId;

            public ApplicationId(string bundleId, string appstoreAppId)
            {
                m_bundleId = bundleId;
                m_appstoreAppId = appstoreAppId;
            }

            /// <summary>
            /// Android gets the bundle id and iPhone gets the App Store id. The editor and every
            /// other platform get an empty string, which is what the manager then passes as the app
            /// id.
            /// </summary>
            public string GetKey()
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return m_bundleId;
                    case RuntimePlatform.IPhonePlayer:
                        return m_appstoreAppId;
                    default:
                        return string.Empty;
                }
            }

            /// <summary>
            /// Both fields are checked and logged separately, so one mismatch does not hide the
            /// other, and nothing is thrown.
            /// </summary>
            public void Check(string bundleId, string appstoreAppId)
            {
                CheckKey(m_bundleId, bundleId, nameof(m_bundleId));
                CheckKey(m_appstoreAppId, appstoreAppId, nameof(m_appstoreAppId));
            }

            /// <summary>
            /// Plain string equality, so any difference in case or spacing is reported as a
            /// mismatch.
            /// </summary>
            private static void CheckKey(string configKey, string checkWithKey, string name)
            {
                if(configKey == checkWithKey)
                    ConfigurationHelper.Log( $"{name} is match.");
                else
                    ConfigurationHelper.LogError( $"{name} is not match. [AppsFlyer: {configKey}] != [Project Setting: {checkWithKey}]" );
            }
        }
    }
}
