/*
 * Registers ad and analytics services with Zenject: IAds as ApplovinAdManager, the UA controller
 * and its waiter only when m_enableUaEvents is set, each listed prefab, and DevSettings on WRM_DEV
 * builds.
 */
namespace Raldetra.Core
{
    using System.Diagnostics;

    using UnityEngine;

    using Zenject;

    using CustomPlugins.AdsAndAnalytics.RaldetraAds.Scripts;
    using Raldetra.Ads.Applovin;
    using Raldetra.Core.Ads;
    using Raldetra.Core.Interfaces;
    using Raldetra.RaldetraAds;

    public class RaldetraAdsInstaller : MonoInstaller, IOrder
    {
        public int Order => 300;

        [SerializeField] private bool m_enableUaEvents;

        [SerializeField]
        private MonoBehaviour[] m_analyticsPrefabs;

        public override void InstallBindings()
        {
            Container.Bind<IAds>().To<ApplovinAdManager>().AsSingle();

            if (m_enableUaEvents)
            {
                // UAEventsWaiter injects UAEventsController by its concrete type, so the self
                // binding is needed besides the interfaces.
                Container.BindInterfacesAndSelfTo<UAEventsController>().AsSingle();
                Container.BindInterfacesTo<UAEventsWaiter>().AsCached();
            }

            for (var i = 0; i < this.m_analyticsPrefabs.Length; ++i)
            {
                MonoBehaviour prefab = this.m_analyticsPrefabs [i];
                // Binds under the prefab's runtime type to a component of a new instance of it,
                // created at container start because of NonLazy; a null element would throw at
                // GetType.
                Container.Bind(prefab.GetType()).FromComponentInNewPrefab(prefab).AsSingle().NonLazy();
            }

            InitDebugVersion();
        }

        /// <summary>
        /// Use this method to initialize something on development builds only
        /// </summary>
        [Conditional("WRM_DEV")]
        private void InitDebugVersion()
        {
            Container.Bind<DevSettings>().AsSingle();
        }
    }
}
