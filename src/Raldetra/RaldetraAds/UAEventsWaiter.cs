/*
 * When the waiter executes, it runs UAEventsController.Init and then reports completion as
 * successful without checking any result.
 */
using Modules.Core.Scripts.Waiters;
using Zenject;
using JetBrains.Annotations;

namespace Raldetra.RaldetraAds
{
    [UsedImplicitly]
    public class UAEventsWaiter : AbstractWaiter
    {
        [Inject]
        private UAEventsController m_uaEventsController;
        
        public override int Order => 400;
        
        protected override void Execute()
        {
            m_uaEventsController.Init();
            Complete(true);
        }
    }
}
