/*
 * Holds the loading panel until every module that asks to be waited for is ready, then hides it
 * and calls back.
 */
using System;
using System.Linq;
using Modules.Core.Modules.Scripts.Loading;
using Modules.Core.Modules.Scripts.ReworkModules;
using UniRx;
using Zenject;

namespace Modules.Core.UI
{
    public class UILoadingAwaiter
    {
        [Inject] private ModulesContainer m_modulesContainer;
        [Inject] private UIManager m_uiManager;

        public void WaitAndHideLoading(Action callback)
        {
            IDisposable wait = null;
            bool done = false;
            wait = Observable.EveryUpdate()
                .Select(_ => !m_modulesContainer.GetModulesRealisation<IModuleLoadingWaiter>().Any(w => w.NeedWaitLoadingScreen()))
                .Where(ready => ready)
                .First()
                .Subscribe(_ =>
                {
                    done = true;
                    wait?.Dispose();
                    m_uiManager.HideLoading();
                    callback?.Invoke();
                });
            if (done)
                wait.Dispose();
        }
    }
}
