/*
 * Loads the app's modules as a command. GetLoader wraps Load in an action command. Load keeps the
 * completion callback, runs the localization hook, then runs the steps on a static coroutine. The
 * steps wait for asset preloading, set progress to 0.5, wait for the load-on-start modules, set
 * progress to 1, show the main module and report true. Subclasses can replace any step.
 */
using System;
using System.Collections;
using Raldetra.Core.Commands.custom;
using Raldetra.Modules.Core.Scripts.Interfaces;
using Modules.Core.Modules.Scripts.Commands;
using Modules.Core.Modules.Scripts.Commands.custom;
using Modules.Core.Modules.Scripts.ReworkModules;
using UniRx;
using Raldetra.Modules.Core.Scripts.Services;
using Zenject;

namespace Modules.Core.Modules.Scripts.Loading
{
    public class ModulesAppSubLoader : IAppSubLoader
    {
        [Inject] private ModulesController m_modulesController;
        [Inject] private PreloadAssetsCommand.Factory m_preloadAssetsCommandFactory;
        [Inject] private ActionCommand.Factory m_commandFactory;

        private Action<bool> m_completeCallback;
        public ReactiveProperty<float> LoadingProgress { get; } = new ReactiveProperty<float>(0f);

        public Raldetra.Core.Commands.AbstractCommand GetLoader()
        {
            return m_commandFactory.Create(Load);
        }

        protected virtual void Load(Action<bool> action)
        {
            // Stored in a field because the callback is invoked only at the end of LoadSteps,
            // frames later.
            m_completeCallback = action;
            InitLocalization();
            StaticCoroutine.Run(LoadSteps());
        }

        private IEnumerator LoadSteps()
        {
            yield return WaitResources();
            LoadingProgress.Value = 0.5f;
            yield return LoadModules();
            LoadingProgress.Value = 1f;
            m_modulesController.ShowMainModule();
            // Completion always reports true; the waits check only IsCompleted and never a
            // command's result.
            m_completeCallback?.Invoke(true);
        }

        protected virtual void InitLocalization()
        {
        }

        protected virtual IEnumerator WaitResources()
        {
            var preload = m_preloadAssetsCommandFactory.Create();
            preload.Execute();
            // Polls once per frame until the command completes.
            while (!preload.IsCompleted)
                yield return null;
        }

        protected virtual IEnumerator LoadModules()
        {
            var load = m_modulesController.LoadOnStartModules();
            load.Execute();
            while (!load.IsCompleted)
                yield return null;
        }
    }
}
