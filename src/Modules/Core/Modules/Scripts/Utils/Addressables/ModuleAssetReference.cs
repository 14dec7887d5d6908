/*
 * Serializable reference to an addressable module prefab, typed to its root installer.
 */
using Modules.Core.Modules.Scripts.ReworkModules;

namespace Modules.Core.Modules.Scripts.Utils.Addressables
{
	[System.Serializable]
	public class ModuleAssetReference : ComponentReference<PrefabModuleInstaller>
	{
		public ModuleAssetReference(string guid) : base(guid)
		{
		}
	}
}
