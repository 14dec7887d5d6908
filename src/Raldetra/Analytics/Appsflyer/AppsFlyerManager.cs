/*
 * Starts AppsFlyer once the singleton's Start runs. It keeps the object alive across scene loads,
 * passes the developer key and app id from the serialized config, and only then calls init and
 * starts ad revenue tracking.
 */
using System;
using Raldetra.Analytics.Appsflyer.Configs;
using Raldetra.Core.Ads;
using Raldetra.Core.Utils;
using UnityEngine;
using UnityEngine.iOS;

namespace Raldetra.Analytics.Appsflyer
{
    public class AppsFlyerManager : RootSingletonManager<AppsFlyerManager>
    {
        [SerializeField]
        AppsFlyerConfig config = null;
        const string MIN_IOS_VERSION = "14.5";
        const string SHOWED_KEY = "IDFA_REQUEST_SHOWED";

        void Start()
        {
            DontDestroyOnLoad(this.gameObject);
            //Mandatory - set your AppsFlyer’s Developer key.
            AppsFlyer.setAppsFlyerKey(config.Key.GetKey());

            /* Mandatory - set your app id: the bundle id on Android, the App Store id on iOS. */
            AppsFlyer.setAppID(config.AppId.GetKey());

            AppsFlyer.init();
            AppsFlyerAdRevenueStart();
        }

        /// <summary>
        /// Returns false off iPhone or when the system version does not parse. Version.TryParse
        /// needs at least major.minor, so "14" fails. "14.4" gives false and "15.0" gives true.
        /// </summary>
        static bool CheckIOSVersion()
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
                return false;
            Version version;
            return Version.TryParse(Device.systemVersion, out version) && version >= new Version(MIN_IOS_VERSION);
        }

        /// <summary>
        /// A missing key reads as 0, so this is true only after 1 has been stored.
        /// </summary>
        static bool IsATTRequestShowed => PlayerPrefs.GetInt(SHOWED_KEY, 0) == 1;

        public void AppsFlyerAdRevenueStart()
        {
            AppsFlyerAdRevenue.start();
        }
    }
}
