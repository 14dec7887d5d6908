// The program's choice of the ads and analytics services: IAds is the AppLovin MAX manager (bound by
// RaldetraAdsInstaller) or, with GAME_ADS=simulator, the project's own ads simulator (its config from
// Assets/); IAnalytics is the back ends' dispatch or, with GAME_ANALYTICS=dummy, the logging dummy.
using Modules.Core.Scripts;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using UnityEngine;
using Zenject;

namespace Start
{
    public class ServicesInstaller : MonoInstaller
    {
        [SerializeField] private RaldetraAdsSimulationConfig m_simulationConfig;

        public override void InstallBindings()
        {
            Container.BindInstance(m_simulationConfig);
            // The setting GAME_ADS=simulator binds the ads simulator in place of the AppLovin MAX manager.
            if (System.Environment.GetEnvironmentVariable("GAME_ADS") == "simulator")
                Container.Rebind<IAds>().To<RaldetraAdsSimulator>().AsSingle();
            // The setting GAME_ANALYTICS=dummy binds the logging analytics dummy in place of the back ends' dispatch.
            Container.Bind<IAnalytics>().To(System.Environment.GetEnvironmentVariable("GAME_ANALYTICS") == "dummy" ? typeof(RaldetraAnalitycsDummy) : typeof(Analytics)).AsSingle();
        }
    }
}
