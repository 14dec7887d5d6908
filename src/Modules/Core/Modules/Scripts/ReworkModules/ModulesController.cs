/*
 * Shows and hides modules by name: each show or hide runs as an operation and is announced by a
 * signal, so listeners can chain what comes next. It knows the module configs, loads those marked
 * to load at start, and tracks which modules are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modules.Core.Modules.ReworkModules.Signals;
using Modules.Core.Modules.Scripts.Commands;
using Modules.Core.Modules.Scripts.Loading;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Raldetra.Core.Commands;
using Raldetra.Modules.Core.Modules.ReworkModules.Operations;
using Zenject;

namespace Modules.Core.Modules.Scripts.ReworkModules
{
    public class ModulesController
    {
        [Inject] private ModulesContainer m_modulesContainer;
        [Inject] private LoaderConfigs m_loaderConfigs;
        [Inject] private SignalBus m_signalBus;
        [Inject] private ShowModuleOperation.Factory m_showModuleOperationFactory;
        [Inject] private HideModuleOperation.Factory m_hideModuleOperationFactory;
        [Inject] private LoadModuleByConfigCommand.Factory m_loadModuleCommandFactory;
        [Inject] private CustomMacroCommandsFactory m_macroCommandsFactory;

        public IEnumerable<Module> Modules => m_modulesContainer.GetModulesRealisation<Module>();
        public IEnumerable<Module> ActiveModules => Modules.Where(module => module.IsShowed.Value);
        public IEnumerable<LoadingModuleConfig> Configs => m_loaderConfigs.Configs;

        // Set by the modules: called when the last opened module changes.
        public Action OnLastModuleChange { get; set; }
        public bool LastOpened => ActiveModules.Any();

        public AbstractCommand LoadOnStartModules()
        {
            var command = m_macroCommandsFactory.Create(MacroCommandType.Sequence);
            foreach (var config in Configs.Where(config => config.LoadOnStart))
            {
                command.Add(m_loadModuleCommandFactory.Create(config, true));
            }
            return command;
        }

        public void ShowMainModule() => ShowModule(m_loaderConfigs.MainModuleConfig.Name);

        public ShowModuleOperation ShowModule(string moduleName, BaseModule.AbstractArgs args = null)
        {
            var operation = m_showModuleOperationFactory.Create(moduleName, args);
            operation.Completed += (command, result) => OnLastModuleChange?.Invoke();
            m_signalBus.Fire(new ShowModuleSignal(operation, moduleName));
            operation.Execute();
            return operation;
        }

        public HideModuleOperation HideModule(Module module)
        {
            var operation = m_hideModuleOperationFactory.Create(module);
            m_signalBus.Fire(new HideModuleSignal(operation, module.TypeName));
            operation.Execute();
            return operation;
        }

        public void HideModuleAsync(Module module, Action<bool> callback)
        {
            module.Hide();
            OnLastModuleChange?.Invoke();
            callback?.Invoke(true);
        }
    }
}
