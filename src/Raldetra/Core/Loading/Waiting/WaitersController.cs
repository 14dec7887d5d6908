/*
 * Builds one macro command from all injected waiters. When the auto-start flag is injected as
 * true, it runs that command once at injection and reports readiness from its completion.
 */
using System.Collections.Generic;
using Raldetra.Core.Commands;
using Raldetra.Core.Interfaces;
using Raldetra.Core.Utils;
using Modules.Core.Modules.Scripts.Commands;
using Zenject;

namespace Raldetra.Core.Loading.Waiting
{
    public class WaitersController : IWaitersController
    {
        public const string AUTO_START_WAITERS_ID = "AutoStartWaiters";
    
        [InjectOptional(Id = AUTO_START_WAITERS_ID)] private bool AutoStart { get; }
        [InjectOptional] private List<IWaiter> Waiters { get; }
    
        [Inject] private CustomMacroCommandsFactory MacroCommandsFactory { get; }
    
        private AbstractCommand m_waitersLoader;

        [Inject]
        public void Init()
        {
            // Without the flag binding, AutoStart stays false, no loader is stored, and AreReady
            // returns false.
            if (AutoStart)
            {
                m_waitersLoader = CreateWaitersLoader();
                m_waitersLoader.Execute();
            }
        }

        public bool AreReady()
        {
            return m_waitersLoader != null && m_waitersLoader.IsCompleted;
        }
        
        /// <summary>
        /// Returns a new command on each call without running it; it is not stored, so running it
        /// never changes AreReady.
        /// </summary>
        public AbstractCommand GetWaitersLoader()
        {
            return CreateWaitersLoader();
        }

        private AbstractCommand CreateWaitersLoader()
        {
            MacroCommand waitersLoader = MacroCommandsFactory.Create();

            if (Waiters == null)
            {
                return waitersLoader;
            }

            // Sorts the injected list in place, so waiters are added in that order. With no list,
            // the command comes back empty.
            Waiters.Sort(OrderExtension.Sorter);
            foreach (IWaiter waiter in Waiters)
            {
                waitersLoader.Add(waiter.GetWaiter());
            }

            return waitersLoader;
        }
    }
}
