/*
 * Command that loads a prefab module through the shared ModulesLoader and awaits the result, typed
 * as a PrefabModuleInstaller, for the configured module reference.
 */
using System.Runtime.CompilerServices;
using Raldetra.Core.Commands;
using Zenject;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.Utils;
using Modules.Core.Modules.Scripts.Utils.Addressables;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.Commands.custom
{
	public class LoadModulePrefabCommand : AbstractCommand
	{
		private readonly ModuleAssetReference _moduleRef;

		public LoadModulePrefabCommand(ModuleAssetReference moduleRef)
		{
			_moduleRef = moduleRef;
		}
		
		public override void Execute()
		{
			ExecuteAsync();
		}
		
        /// <summary>
        /// Because this is async void, the caller cannot await completion, and exceptions after the
        /// await are not returned to Execute.
        /// </summary>
        private async void ExecuteAsync()
        {
            var handle = ModulesLoader.Instance().LoadModuleAsync<PrefabModuleInstaller>(_moduleRef);
            // Awaiting the handle's Task yields the loaded installer.
            var setup = await handle.Task;
            OnCompleted(setup != null);
        }

		public class Factory : PlaceholderFactory<ModuleAssetReference, LoadModulePrefabCommand>
		{
		}
    }
}
