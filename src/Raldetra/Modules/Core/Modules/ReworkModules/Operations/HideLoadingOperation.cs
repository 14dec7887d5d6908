/*
 * Operation that finishes only once the loading screen is dealt with: if none is showing it
 * completes at once, otherwise it waits on the loading awaiter and then reports success.
 */
using Modules.Core.UI;
using Zenject;

namespace Raldetra.Modules.Core.Modules.ReworkModules.Operations
{
    public class HideLoadingOperation : Operation
    {
        public class Factory : PlaceholderFactory<HideLoadingOperation>
        {
        }

        [Inject] private UILoadingAwaiter m_uiLoadingAwaiter;
        [Inject] private UIManager m_uiManager;

        protected override void Start()
        {
            if (!m_uiManager.IsLoadingVisible)
            {
                OnLoadingWaitCompleted();
            }
            else
            {
                m_uiLoadingAwaiter.WaitAndHideLoading(OnLoadingWaitCompleted);
            }
        }

        private void OnLoadingWaitCompleted()
        {
            OnCompleted(true);
        }
    }
}
