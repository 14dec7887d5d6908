/*
 * Persists consent state through IDataStorage under fixed keys, so acceptance and sharing choices
 * survive restarts, while MinAge is held in memory only. Plain setters write silently; the Notify
 * setters and the AcceptPrivacyPolicy setter write first and then raise an event, so handlers that
 * read storage see the new value. GdprController listens to these events to publish the choices.
 */
using System;
using UnityEngine;

namespace GDPR
{
    public class GdprModel
    {
        private string dialogshown = "GDPR_DialogShown";
        private string shareanalyticsandsupportdata = "GDPR_ShareAnalyticsAndSupportData";
        private string shareadvertisementdata = "GDPR_ShareAdvertisementData";
        private string acceptprivacypolicy = "GDPR_AcceptPrivacyPolicy";
        private string firstrun;
        private string updaterun;
        private readonly IDataStorage dataStorage;
        private string dialogtype = "GDPR_DialogType";

        public GdprModel(IDataStorage dataStorage)
        {
            this.dataStorage = dataStorage;
        }

        public int MinAge { get; set; }

        public event Action<bool, bool> PrivacyPolicyAccepted;

        private event Action<bool, bool> privacyPolicyAccepted;

        public event Action<bool> ShareAdvertisementDataChanged;

        public event Action<bool> ShareAnalyticsDataChanged;

        /// <summary>
        /// Holds the dialog type from the server response, or "offline" when the fallback was used.
        /// </summary>
        public string DialogType { get => dataStorage.GetString(dialogtype); set => dataStorage.SetString(dialogtype, value); }

        public bool ShareAdvertisementData { get => dataStorage.GetBool(shareadvertisementdata); set => dataStorage.SetBool(shareadvertisementdata, value); }

        /// <summary>
        /// Writes through the plain property, then notifies listeners with the same value.
        /// </summary>
        public bool ShareAdvertisementDataNotify { get => ShareAdvertisementData; set { ShareAdvertisementData = value; ShareAdvertisementDataChanged?.Invoke(value); } }

        public bool ShareAnalyticsAndSupportData { get => dataStorage.GetBool(shareanalyticsandsupportdata); set => dataStorage.SetBool(shareanalyticsandsupportdata, value); }

        public bool ShareAnalyticsAndSupportDataNotify { get => ShareAnalyticsAndSupportData; set { ShareAnalyticsAndSupportData = value; ShareAnalyticsDataChanged?.Invoke(value); } }

        public bool AcceptPrivacyPolicy
        {
            get => dataStorage.GetBool(acceptprivacypolicy);
            set
            {
                dataStorage.SetBool(acceptprivacypolicy, value);
                // Only acceptance raises the event, passing the flags as currently stored; setting
                // false just stores false. For example, with ads stored false and analytics true,
                // setting true raises (false, true).
                if (value)
                    PrivacyPolicyAccepted?.Invoke(ShareAdvertisementData, ShareAnalyticsAndSupportData);
            }
        }

        /// <summary>
        /// Set to true by GdprController just before the consent interface is initialised.
        /// </summary>
        public bool DialogShown { get => dataStorage.GetBool(dialogshown); set => dataStorage.SetBool(dialogshown, value); }

        public bool FirstRun { get; }

        public bool UpdateRun { get; }
    }
}
