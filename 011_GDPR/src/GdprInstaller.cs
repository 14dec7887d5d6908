using Raldetra.Core.Analytics;
using Raldetra.Core.Network;
using UnityEngine;
using Zenject;

namespace GDPR
{
    public class GdprInstaller : MonoInstaller
    {
        [SerializeField] private GdprRoot m_gdprRootPrefab;

        public override void InstallBindings()
        {
            ISettingsRepository settingsRepository = Container.Resolve<ISettingsRepository>();
            ISocialTracker socialTracker = Container.Resolve<ISocialTracker>();
            IGameNetwork gameNetwork = Container.Resolve<IGameNetwork>();
            var gdprGameObject = Container.InstantiatePrefab(m_gdprRootPrefab);
            GdprRoot gdprRoot = gdprGameObject.GetComponent<GdprRoot>();
            var gdprModel = new GdprModel(new PlayerPrefsDataStorage());

            GdprController gdprController = new GdprController(
                gdprModel,
                GetStatus(settingsRepository.HasShareAnalytics),
                gdprRoot,
                m_gdprRootPrefab.GetComponent<PrivacySettingsWindowView>(),
                m_gdprRootPrefab.GetComponent<GdprInterfaceView>(),
                settingsRepository,
                gameNetwork,
                socialTracker);

            Container.Bind<Analytics>().FromNew().AsSingle().WithArguments(gdprController);
            Container.Bind<GdprController>().FromInstance(gdprController).AsSingle();
        }

        private AnalyticsStatus GetStatus(bool shareAnalytics)
        {
            if (shareAnalytics)
            {
                return AnalyticsStatus.Full;
            }

            return AnalyticsStatus.NonPersonalized;
        }
    }
}
