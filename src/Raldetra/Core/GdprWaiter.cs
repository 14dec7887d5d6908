/*
 * Startup waiter that triggers the GDPR check and then stays pending until the controller's
 * consent task finishes, completing with that task's result.
 */
using JetBrains.Annotations;
using GDPR;
using Modules.Core.Scripts.Waiters;
using Zenject;

namespace Raldetra.Core
{
    [UsedImplicitly]
    public class GdprWaiter : AbstractWaiter
    {
        [Inject]
        private GdprRoot m_gdprRoot;

        public override int Order { get; }

        protected override async void Execute()
        {
            m_gdprRoot.CheckGdpr();
            // CheckGdpr runs first so that GetGdprState has a task to return; the awaited value is
            // passed on to Complete.
            Complete(await m_gdprRoot.GdprController.GetGdprState());
        }
    }
}
