using Raldetra.Core.Commands;
using Modules.Core.Modules.Scripts.Commands;
using Modules.Core.Modules.Scripts.Commands.custom;
using UnityEngine.AddressableAssets;
using Zenject;

namespace Modules.Core.Modules.Scripts.Loading
{
    public class LoadModuleByConfigCommand : AbstractCommand
    {
        [Inject] private MacroCommandsFactory _macroCommandsFactory;
        [Inject] private LoadModuleSceneCommand.Factory _loadModuleSceneCommandFactory;
        [Inject] private LoadModulePrefabCommand.Factory _loadModulePrefabCommandFactory;

        private readonly LoadingModuleConfig _config;
        private readonly bool _onStart;

        public override void Execute()
        {
        }
    }
}
