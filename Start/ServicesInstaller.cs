// The program's choice of the ads and analytics services: IAds is the ads proxy over the AppLovin MAX
// manager or, with GAME_ADS=simulator, over the project's own ads simulator (its config from Assets/);
// IAnalytics is the analytics proxy over the back ends' dispatch or, with GAME_ANALYTICS=dummy, the logging dummy.
using Modules.Core.Modules.Scripts.Proxies;
using Modules.Core.Scripts;
using Raldetra.Ads.Applovin;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Raldetra.Core.Modules.Scripts.Proxies;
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
            // The proxies are IAds and IAnalytics; each wraps the chosen service, which only the proxy is given.
            Container.Rebind<IAds>().To<RaldetraAdsProxy>().AsSingle().WhenNotInjectedInto<RaldetraAdsProxy>();
            Container.Bind<IAnalytics>().To<RaldetraAnalyticsProxy>().AsSingle().WhenNotInjectedInto<RaldetraAnalyticsProxy>();
            // The setting GAME_ADS=simulator wraps the ads simulator in place of the AppLovin MAX manager.
            Container.Bind<IAds>().To(System.Environment.GetEnvironmentVariable("GAME_ADS") == "simulator" ? typeof(RaldetraAdsSimulator) : typeof(ApplovinAdManager)).AsSingle().WhenInjectedInto<RaldetraAdsProxy>();
            // The setting GAME_ANALYTICS=dummy wraps the logging analytics dummy in place of the back ends' dispatch.
            Container.Bind<IAnalytics>().To(System.Environment.GetEnvironmentVariable("GAME_ANALYTICS") == "dummy" ? typeof(RaldetraAnalitycsDummy) : typeof(Analytics)).AsSingle().WhenInjectedInto<RaldetraAnalyticsProxy>();
        }
    }
}
