/*
 * Holds a startup step until the AppLovin MAX SDK finishes initializing, completing at once if the
 * ad manager already reports it, otherwise on the SDK's initialization callback.
 */
using Raldetra.Core.Installers;
using JetBrains.Annotations;

using Modules.Core.Scripts.Waiters;
using UnityEngine;
using Zenject;

namespace Raldetra.Ads.Applovin
{
    [UsedImplicitly]
    public class ApplovinWaiter : AbstractWaiter
    {
        [Inject] private ApplovinAdManager m_applovinAdManager;
        [Inject] SignalBus m_signalBus;
        
        // Just before the ads installer's order (RaldetraAdsInstaller.Order, 300).
        public override int Order => 300 - 1;

        protected override void Execute()
        {
            // The manager sets this flag in its own initialization handler, so an SDK that
            // finished earlier is caught here.
            if (m_applovinAdManager.IsInitialized)
                Complete(true);
            else
                MaxSdkCallbacks.OnSdkInitializedEvent += configuration => Complete(true);
        }
    }
}
