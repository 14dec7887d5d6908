using System;
using Modules.Core.Scripts.Coroutine;
using UnityEngine;

namespace GDPR
{
    public class GdprModel
    {
        private string dialogshown;
        private string shareanalyticsandsupportdata;
        private string shareadvertisementdata;
        private string acceptprivacypolicy;
        private string firstrun;
        private string updaterun;
        private readonly IDataStorage dataStorage;
        private string dialogtype;

        public int MinAge { get; set; }

        public event Action<bool, bool> PrivacyPolicyAccepted;

        private event Action<bool, bool> privacyPolicyAccepted;

        public event Action<bool> ShareAdvertisementDataChanged;

        public event Action<bool> ShareAnalyticsDataChanged;

        public string DialogType { get => null; set { } }

        public bool ShareAdvertisementData { get; set; }

        public bool ShareAdvertisementDataNotify { get; set; }

        public bool ShareAnalyticsAndSupportData { get; set; }

        public bool ShareAnalyticsAndSupportDataNotify { get; set; }

        public bool AcceptPrivacyPolicy { get; set; }

        public bool DialogShown { get; set; }

        public bool FirstRun { get; }

        public bool UpdateRun { get; }
    }
}
