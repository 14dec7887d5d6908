/*
 * Loads one module from its LoadingModuleConfig by building a sequence macro command: one
 * scene-loading command per listed scene, then a prefab-loading command if the config's asset
 * reference is valid. The macro runs at once, and its result is passed on as this command's
 * completion. Factories are field-injected by Zenject, while the constructor arguments come
 * through the nested Factory.
 */
using Raldetra.Core.Commands;
using Modules.Core.Modules.Scripts.Commands;
using Modules.Core.Modules.Scripts.Commands.custom;
using Zenject;

namespace Modules.Core.Modules.Scripts.Loading
{
    public class LoadModuleByConfigCommand : AbstractCommand
    {
        /// <summary>
        /// Field injection happens after construction, so Execute works only on instances made by
        /// the container's factory.
        /// </summary>
        [Inject] private CustomMacroCommandsFactory _macroCommandsFactory;
        [Inject] private LoadModuleSceneCommand.Factory _loadModuleSceneCommandFactory;
        [Inject] private LoadModulePrefabCommand.Factory _loadModulePrefabCommandFactory;

        private readonly LoadingModuleConfig _config;
        private readonly bool _onStart;

        public LoadModuleByConfigCommand(LoadingModuleConfig config, bool onStart)
        {
            _config = config;
            _onStart = onStart;
        }

        public override void Execute()
        {
            var command = _macroCommandsFactory.Create(MacroCommandType.Sequence);
            // Scenes added in list order; a null list adds none.
            _config.Scenes?.ForEach(scene => command.Add(_loadModuleSceneCommandFactory.Create(scene)));
            if (_config.IsAssetRefValid)
            {
                // Added after the scenes, so the prefab loads last. Example: two scenes and a
                // valid ref give three steps.
                command.Add(_loadModulePrefabCommandFactory.Create(_config.ModuleRef));
            }
            // Subscribed before Execute so a macro that finishes inside Execute still reports
            // completion.
            command.Completed += (cmd, result) => OnCompleted(result);
            command.Execute();
        }

        /// <summary>
        /// Argument order is config, then the onStart flag, matching the binding in LoaderConfigs.
        /// </summary>
        public class Factory : PlaceholderFactory<LoadingModuleConfig, bool, LoadModuleByConfigCommand>
        {
        }
    }
}
