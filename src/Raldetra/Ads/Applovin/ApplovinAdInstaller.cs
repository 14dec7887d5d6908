/*
 * A Zenject MonoInstaller that holds an ad config assigned in the Inspector and binds it with the
 * AppLovin manager (IAds itself is bound by RaldetraAdsInstaller), its waiter and its revenue signal.
 */
using Raldetra.Core.Ads;
using UnityEngine;
using Zenject;

namespace Raldetra.Ads.Applovin
{
    public class ApplovinAdInstaller : MonoInstaller
    {
        [SerializeField] private AbstractAdConfig m_adConfig;

        public override void InstallBindings()
        {
            Container.Bind<AbstractAdConfig>().FromInstance(m_adConfig);
            Container.Bind(typeof(ApplovinAdManager), typeof(IInitializable), typeof(System.IDisposable)).To<ApplovinAdManager>().AsSingle();
            Container.BindInterfacesTo<ApplovinWaiter>().AsCached();
            Container.DeclareSignal<AdvertiseEvent>();
        }
    }
}
