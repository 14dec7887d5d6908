using System.Collections.Generic;
using Raldetra.Core.Commands;
using Raldetra.Core.Interfaces;
using Modules.Core.Modules.Scripts.Commands;
using Zenject;

namespace Raldetra.Core.Loading.Waiting
{
    public class WaitersController : IWaitersController
    {
        public const string AUTO_START_WAITERS_ID = "AutoStartWaiters";
    
        [InjectOptional] private bool AutoStart { get; }
        [InjectOptional] private List<IWaiter> Waiters { get; }
    
        [Inject] private MacroCommandsFactory MacroCommandsFactory { get; }
    
        private AbstractCommand m_waitersLoader;

        [Inject]
        public void Init()
        {
        }
        
        public AbstractCommand GetWaitersLoader()
        {
            return CreateWaitersLoader();
        }

        private AbstractCommand CreateWaitersLoader()
        {
            AbstractCommand waitersLoader = MacroCommandsFactory.Create();

            if (Waiters == null)
            {
                return waitersLoader;
            }

            foreach (IWaiter waiter in Waiters)
            {
                waitersLoader.Add(waiter.GetLoader());
            }

            return waitersLoader;
        }
    }
}
