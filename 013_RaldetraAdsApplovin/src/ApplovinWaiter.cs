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
        
        public override int Order => Installer<ApplovinInstaller>.ORDER - 1;

        protected override void Execute()
        {
        }
    }
}
