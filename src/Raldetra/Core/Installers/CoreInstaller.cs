/*
 * Registers the core services in the container: command dispatching, analytics, ads service and
 * ads controller. Debug helpers are added only in builds that define the debug symbol.
 */
using Raldetra.Core.Ads;
using Raldetra.Core.Ads.firebase;
using Raldetra.Core.Analytics;
using Raldetra.Core.Analytics.Firebase;
using Raldetra.Core.Commands;
using Raldetra.Core.Debugger;
using Raldetra.Core.RemoteConfigs;
using Zenject;

namespace Raldetra.Core.Installers {
    public class CoreInstaller : Installer<CoreInstaller> {
        public override void InstallBindings() {
            // These three singletons are created as soon as the container is built, because of
            // NonLazy.
            Container.Bind<ICommandDispatcher>().To<CommandDispatcher>().AsSingle().NonLazy();
            Container.Bind<IAnalyticsService>().To<FirebaseAnalyticsService>().AsSingle().NonLazy();
            Container.Bind<IAdsService>().To<FirebaseAdsService>().AsSingle().NonLazy();
            // Without NonLazy, the controller is built the first time something requests it.
            Container.Bind<IAdsController>().To<FirebaseAdsController>().AsSingle();
            InitDebug();
        }

        /// <summary>
        /// The compiler drops calls to this method unless RALDETRA_CORE_DEBUG is defined.
        /// </summary>
        [System.Diagnostics.Conditional("RALDETRA_CORE_DEBUG")]
        private void InitDebug() {
            Container.BindInterfacesAndSelfTo<AnalyticsDebugger>().AsSingle();
            Container.BindInterfacesAndSelfTo<AdsDebugger>().AsSingle();
            Container.BindInterfacesAndSelfTo<RemoteConfigsDebugger>().AsSingle();
        }
    }
}
