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
            Container.Bind<IAds>().To<RaldetraAdsSimulator>().AsSingle();
            Container.Bind<IAnalytics>().To<RaldetraAnalitycsDummy>().AsSingle();
        }
    }
}
