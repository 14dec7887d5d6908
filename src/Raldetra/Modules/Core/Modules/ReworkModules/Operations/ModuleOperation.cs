/*
 * Base for module operations: checks showability and loads modules through the injected loader
 * against the injected container, then hands the caller the load result together with the module
 * the container holds for that name.
 */
using System;
using Raldetra.Core.Commands.custom;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Zenject;
using AbstractArgs = Modules.Core.Modules.Scripts.ReworkModules.BaseModule.AbstractArgs;

namespace Raldetra.Modules.Core.Modules.ReworkModules.Operations
{
    public abstract class ModuleOperation : Operation
    {
        [Inject]
        protected ModulesLoader Loader { get; }

        [Inject]
        protected ModulesContainer Container { get; }

        [Inject]
        private ActionCommand.Factory m_actionCommandFactory;

        protected bool IsCanShow(string moduleName, AbstractArgs args = null)
        {
            return Loader.IsCanShow(moduleName, Container, args);
        }

        /// <summary>
        /// Builds the loader command with its completion handler attached and only then executes
        /// it, so a load that completes synchronously still triggers the callback.
        /// </summary>
        protected void LoadModule(string moduleName, AbstractArgs args = null, Action<bool, BaseModule> callback = null)
        {
            GetModuleLoader(moduleName, args, callback).Execute();
        }

        private Raldetra.Core.Commands.AbstractCommand GetModuleLoader(
            string moduleName,
            AbstractArgs args = null,
            Action<bool, BaseModule> callback = null
        )
        {
            Raldetra.Core.Commands.AbstractCommand loader =
                Loader.Get(moduleName, Container, args);

            loader.Completed += (cmd, result) =>
            {
                // The module is looked up only after the load finishes.
                callback?.Invoke(result, Container.TryGetModule(moduleName));
            };

            return loader;
        }
    }
}
