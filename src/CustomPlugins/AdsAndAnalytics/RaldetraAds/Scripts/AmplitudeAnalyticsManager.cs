/*
 * Sends analytics events to Amplitude. On Awake it picks the server URL by build type and applies
 * the stored data-sharing choice, then initializes the client with the platform key and the bundle
 * identifier as instance name. Later sharing changes arrive through OnShareAnalyticsDataValueSet
 * and go through the same SetShareData. Each event first goes through the base SendEvent, then to
 * the Android bridge with its parameters serialized as JSON.
 */
namespace CustomPlugins.AdsAndAnalytics.RaldetraAds.Scripts
{
    using System.Collections.Generic;

    using UnityEngine;
    
    using Raldetra.Core.Analytics;
    using Raldetra.Core.Ads;
    using Amplitude.Unity.Json;
    using Amplitude.Unity.Event;
    using Amplitude.Unity.Framework;

    using amplitude_unity;

    public class AmplitudeAnalyticsManager : AnalyticsManager
    {
        public CrossPlatformKey AmplitudeKey = new CrossPlatformKey("", "");

        public string ProdUrl = "";
        public string DevUrl = "";

        protected override AnalyticsType AnalyticsType
        {
            get { return AnalyticsType.Amplitude; }
        }

        protected override bool IsInitialized
        {
            get { return AmplitudeClient.Instance.IsInitialized; }
        }

        private string Url
        {
            get
            {
                string result = "";
                // Development builds, which include the editor, use DevUrl, and release builds use
                // ProdUrl.
                if(Debug.isDebugBuild)
                {
                    result = DevUrl;
                }
                else
                {
                    result = ProdUrl;
                }

                return result;
            }
        }

        public override void OnShareAnalyticsDataValueSet(AnalyticsStatus status)
        {
            SetShareData(status == AnalyticsStatus.Enabled);
        }

        protected override void Awake()
        {
            base.Awake();
            // The URL and the sharing flags are set before Initialize runs.
            AmplitudeClient.ServerUrl = this.Url;
            SetShareData(AnalyticsHelper.IsSharingAnalyticsData);
            AmplitudeClient.Instance.Initialize
            (
                environmentApiKey: AmplitudeKey.GetKey(),
                instanceName: Application.bundleIdentifier
            );
        }

        /// <summary>
        /// One flag drives three settings: for example, sharing disabled turns offer tracking off,
        /// opt-out on and event logging off.
        /// </summary>
        private void SetShareData(bool isEnabled)
        {
            AmplitudeClient.SetUseOfferTracking(isEnabled);
            AmplitudeClient.SetOptOut(!isEnabled);

            Constants.LogEventsEnabled = isEnabled;
        }

        protected override void SendEvent(string customEvent, Dictionary<string, object> customEventParams = null)
        {
            base.SendEvent(customEvent, customEventParams);
            AmplitudeAndroidBridge.logEvent(
                customEvent,
                Json.Serialize(customEventParams));
        }
    }
}
