/*
 * Persistent scene object that builds and owns the GDPR controllers. In Awake it becomes the
 * static Instance and keeps itself, its canvas and its event system across scene loads. It then
 * creates GdprController, passing itself as the coroutine runner, and the privacy-settings window
 * controller from its serialized assets and injected model and analytics. Other code then calls
 * CheckGdpr to run the consent check or ShowPrivacySettings to open the settings window.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Raldetra.Core.Analytics;
using UnityEngine;
using Zenject;

namespace GDPR
{
    public class GdprRoot : MonoBehaviour, IAsyncProcessor
    {
        [SerializeField] private GdprLinksSettings gdprLinksSettings;
        [SerializeField] private OfflineCountryLimitations offlineCountryLimitations;
        [SerializeField] private GdprInterfaceView gdprInterfaceViewReference;
        [SerializeField] private PrivacySettingsWindowView privacySettingsWindowViewReference;
        [SerializeField] private Canvas ownCanvasRef;
        [SerializeField] private GameObject eventSystemRef;

        private Canvas canvas;
        private PrivacySettingsWindowView privacySettingView;
        private GdprController gdprController;

        [Inject] private GdprModel gdprModel;

        private GdprInterfaceController gdprInterfaceController;

        private PrivacySettingsWindowController privacySettingsWindowController;

        public static GdprRoot Instance;

        public GdprController GdprController => gdprController;

        [Inject] private DiContainer Container { get; }

        [Inject] private IAnalytics Analytics { get; }

        /// <summary>
        /// Uses gdprModel, Container and Analytics, so injection has to be finished before Awake
        /// runs.
        /// </summary>
        private void Awake()
        {
            // A newer root replaces an existing one: the old object is destroyed, so the last one
            // to wake stays as Instance.
            if (Instance != null)
            {
                Destroy(Instance.gameObject);
                Instance = null;
            }

            Instance = this;

            DontDestroyOnLoad(gameObject);
            DontDestroyOnLoad(ownCanvasRef);
            DontDestroyOnLoad(eventSystemRef);

            gdprController = new GdprController(gdprModel, gdprLinksSettings, offlineCountryLimitations, this, gdprInterfaceViewReference);
            // The controller is created with new, so Zenject fills its [Inject] members only
            // through this explicit call.
            Container.Inject(gdprController);
            privacySettingsWindowController = new PrivacySettingsWindowController(new PrivacySettingsWindowController.PrivacySettingsWindowControllerData
            {
                GdprModel = gdprModel, GdprLinksSettings = gdprLinksSettings, MainCanvas = ownCanvasRef,
                View = privacySettingsWindowViewReference, Analytics = Analytics
            });
            // Initialize wires the window once. Show later refreshes its contents each time it
            // opens.
            privacySettingsWindowController.Initialize();
        }

        public async void CheckGdpr()
        {
            // Because the method is async void, the caller continues without waiting for
            // EnforceGdpr to finish.
            await gdprController.EnforceGdpr(true, Analytics);
        }

        public void ShowPrivacySettings()
        {
            privacySettingsWindowController.Show();
        }

        /// <summary>
        /// Lets GdprController, which is not a MonoBehaviour, run coroutines here. They stop if
        /// this object is destroyed or deactivated.
        /// </summary>
        public Coroutine StartAsync(IEnumerator coroutine)
        {
            return StartCoroutine(coroutine);
        }
    }
}
