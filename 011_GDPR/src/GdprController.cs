using System;
using System.Threading.Tasks;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Modules.GdprModule.Scripts.ScriptableObjects;
using Zenject;

namespace GDPR
{
    public class GdprController : IDisposable
    {
        private readonly GdprModel gdprModel;
        private readonly WWWTask wwwTask;
        private readonly GdprLinksSettings settings;
        private TaskCompletionSource<bool> showGdprDialogCompletionSource;

        [Inject]
        private IAnalytics m_analytics;

        [Inject]
        private IAds m_ads;

        public static event Action PrivacyPolicyAccepted;

        public static event Action<bool> ShareAdvertisementDataValueSet;

        public static event Action<bool> ShareAnalyticsDataValueSet;

        public Task<bool> ShowGdprDialog { get; private set; }

        public bool SettingsAvailable { get; }

        public void Initialize() { }

        public void Dispose() { }

        public Task<bool> GetGdprState() => null;

        public void AcceptPrivacyPolicy(
            bool shareAdvertisementData,
            bool shareAnalyticsData) { }

        private void ServerRequest() { }

        private void OnResponse(GdprResponse response) { }

        private void OnNeedShowDialog(int minAge) { }

        private void OnPrivacyPolicyAccepted(
            bool acceptShareAdsData,
            bool acceptShareAnalyticsData) { }

        private void SetDataChanged(bool acceptShareAdsData, bool acceptShareAnalyticsData) { }

        private void OnShareAdvertisementDataChanged(bool acceptShareAdsData) { }

        private void OnShareAnalyticsDataChanged(bool acceptShareAnalyticsData) { }
    }
}
