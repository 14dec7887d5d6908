/*
 * Drives the consent flow: stored consent is applied at once, otherwise a consent server response,
 * or an offline fallback built from the device region, opens the consent interface. Choices made
 * there go through AcceptPrivacyPolicy into the persisted model. The model's accepted event comes
 * back here, publishes both sharing flags to the static events and to the injected ads and
 * analytics services, and completes the task handed out by EnforceGdpr. EnforceGdpr must run
 * before GetGdprState, which returns that same task and is null until then.
 */
using System;
using System.Threading.Tasks;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Zenject;

namespace GDPR
{
    public class GdprController : IDisposable
    {
        private readonly GdprModel gdprModel;
        private readonly WWWTask wwwTask;
        private readonly GdprLinksSettings settings;
        private readonly OfflineCountryLimitations offlineCountryLimitations;
        private readonly GdprInterfaceController gdprInterfaceController;
        /// <summary>
        /// Recreated by every EnforceGdpr call and completed only with true, so the consent task
        /// never yields false from this class.
        /// </summary>
        private TaskCompletionSource<bool> showGdprDialogCompletionSource;

        [Inject]
        private IAnalytics m_analytics;

        [Inject]
        private IAds m_ads;

        /// <summary>
        /// The static events let listeners react without holding a reference to the controller
        /// instance.
        /// </summary>
        public static event Action PrivacyPolicyAccepted;

        public static event Action<bool> ShareAdvertisementDataValueSet;

        public static event Action<bool> ShareAnalyticsDataValueSet;

        public Task<bool> ShowGdprDialog { get; private set; }

        public bool SettingsAvailable { get; }

        public GdprController(GdprModel gdprModel, GdprLinksSettings settings, OfflineCountryLimitations offlineCountryLimitations,
            GdprRoot root, GdprInterfaceView gdprInterfaceView)
        {
            this.gdprModel = gdprModel;
            this.settings = settings;
            this.offlineCountryLimitations = offlineCountryLimitations;
            wwwTask = new WWWTask(root);
            gdprInterfaceController = new GdprInterfaceController(new GdprInterfaceController.GdprInterfaceControllerData
                { View = gdprInterfaceView, GdprController = this, GdprLinksSettings = settings });
            // Subscribing in the constructor means model events are handled from construction on;
            // Dispose removes exactly these three handlers.
            Initialize();
        }

        public void Initialize()
        {
            gdprModel.PrivacyPolicyAccepted += OnPrivacyPolicyAccepted;
            gdprModel.ShareAdvertisementDataChanged += OnShareAdvertisementDataChanged;
            gdprModel.ShareAnalyticsDataChanged += OnShareAnalyticsDataChanged;
        }

        public void Dispose()
        {
            gdprModel.PrivacyPolicyAccepted -= OnPrivacyPolicyAccepted;
            gdprModel.ShareAdvertisementDataChanged -= OnShareAdvertisementDataChanged;
            gdprModel.ShareAnalyticsDataChanged -= OnShareAnalyticsDataChanged;
        }

        // With consent stored it is applied at once; otherwise the consent server (or the offline limits) decides on the dialog.
        public Task<bool> EnforceGdpr(bool showDialog, IAnalytics analytics)
        {
            // A fresh source per call, so ShowGdprDialog points at the new task before either
            // branch below can complete it.
            showGdprDialogCompletionSource = new TaskCompletionSource<bool>();
            ShowGdprDialog = showGdprDialogCompletionSource.Task;
            // Stored acceptance skips the server: the stored flags are republished and the task
            // completes synchronously, so the caller receives an already finished task.
            if (gdprModel.AcceptPrivacyPolicy)
                OnPrivacyPolicyAccepted(gdprModel.ShareAdvertisementData, gdprModel.ShareAnalyticsAndSupportData);
            else
                ServerRequest();
            return ShowGdprDialog;
        }

        public Task<bool> GetGdprState() => ShowGdprDialog;

        public void AcceptPrivacyPolicy(
            bool shareAdvertisementData,
            bool shareAnalyticsData)
        {
            // The flags are written before acceptance because the AcceptPrivacyPolicy setter
            // raises its event with the stored flags; reversing the order would publish the
            // previous choices.
            gdprModel.ShareAdvertisementData = shareAdvertisementData;
            gdprModel.ShareAnalyticsAndSupportData = shareAnalyticsData;
            gdprModel.AcceptPrivacyPolicy = true;
        }

        private void ServerRequest()
        {
            // Debug builds query the development server, all other builds the production one.
            wwwTask.WebRequest(UnityEngine.Debug.isDebugBuild ? settings.DevCheckServerURL : settings.ProdCheckServerURL, OnResponse);
        }

        private void OnResponse(GdprResponse response)
        {
            // A null response triggers an offline fallback keyed by the current region, for
            // example "DE" gets its minimum age from GetMinAgeByRegion("DE") and dialog type
            // "offline".
            if (response == null)
            {
                var region = System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName;
                response = new GdprResponse { dialogType = "offline", minAge = offlineCountryLimitations.GetMinAgeByRegion(region), country = region };
            }
            UnityEngine.Debug.Log($"[GDPR] dialog type {response.dialogType}, min age {response.minAge}, country {response.country}");
            gdprModel.DialogType = response.dialogType;
            gdprModel.MinAge = response.minAge;
            OnNeedShowDialog(response.minAge);
        }

        private void OnNeedShowDialog(int minAge)
        {
            // The shown flag is persisted before the interface is initialised with the age
            // converted to a word.
            gdprModel.DialogShown = true;
            gdprInterfaceController.Initialize(offlineCountryLimitations.GetWordFromAge(minAge));
        }

        private void OnPrivacyPolicyAccepted(
            bool acceptShareAdsData,
            bool acceptShareAnalyticsData)
        {
            // Listeners and services receive the flags before the task completes, so code awaiting
            // it runs after consent has been applied.
            PrivacyPolicyAccepted?.Invoke();
            SetDataChanged(acceptShareAdsData, acceptShareAnalyticsData);
            // TrySetResult tolerates a task that is already complete, as happens when acceptance
            // is repeated later; the null check covers acceptance before any EnforceGdpr call.
            showGdprDialogCompletionSource?.TrySetResult(true);
        }

        private void SetDataChanged(bool acceptShareAdsData, bool acceptShareAnalyticsData)
        {
            OnShareAdvertisementDataChanged(acceptShareAdsData);
            OnShareAnalyticsDataChanged(acceptShareAnalyticsData);
        }

        private void OnShareAdvertisementDataChanged(bool acceptShareAdsData)
        {
            ShareAdvertisementDataValueSet?.Invoke(acceptShareAdsData);
            // The ads service takes the same Enabled/Disabled status type as analytics, mapped
            // from the flag.
            m_ads.OnShareAdsDataValueSet(acceptShareAdsData ? AnalyticsStatus.Enabled : AnalyticsStatus.Disabled);
        }

        private void OnShareAnalyticsDataChanged(bool acceptShareAnalyticsData)
        {
            ShareAnalyticsDataValueSet?.Invoke(acceptShareAnalyticsData);
            m_analytics.OnShareAnalyticsDataValueSet(acceptShareAnalyticsData ? AnalyticsStatus.Enabled : AnalyticsStatus.Disabled);
        }
    }
}
