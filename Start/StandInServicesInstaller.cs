// The program's bindings for the ads and analytics services until the SDK managers join: the project's
// own ads simulator (with its config from Assets/) as IAds and its logging analytics dummy as IAnalytics.
using Modules.Core.Scripts;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using UnityEngine;
using Zenject;

namespace Start
{
    public class StandInServicesInstaller : MonoInstaller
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
