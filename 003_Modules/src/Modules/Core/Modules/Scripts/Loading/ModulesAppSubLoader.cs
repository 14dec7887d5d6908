using System;
using System.Collections;
using Raldetra.Core.AddressablesCore.Scripts.Asset;
using Raldetra.Core.Commands.custom;
using Raldetra.Modules.Core.Scripts.Interfaces;
using Modules.Core.Modules.Scripts.Commands;
using Modules.Core.Modules.Scripts.Commands.custom;
using Modules.Core.Modules.Scripts.ReworkModules;
using UniRx;
using Zenject;

namespace Modules.Core.Modules.Scripts.Loading
{
    public class ModulesAppSubLoader : IAppSubLoader
    {
        [Inject] private ModulesController m_modulesController;
        [Inject] private PreloadAssetsCommand.Factory m_preloadAssetsCommandFactory;
        [Inject] private ActionCommand.Factory m_commandFactory;

        private Action<bool> m_completeCallback;
        public ReactiveProperty<float> LoadingProgress { get; }

        public Raldetra.Core.Commands.AbstractCommand GetLoader()
        {
            return default;
        }

        protected virtual void Load(Action<bool> action)
        {
        }

        protected virtual void InitLocalization()
        {
        }

        protected virtual IEnumerator WaitResources()
        {
            return default;
        }

        protected virtual IEnumerator LoadModules()
        {
            return default;
        }
    }
}
