namespace Raldetra.GameCore.Main
{
	using Ads;
	using Core.Ads;
	using Reusable.Dependencies;
	using Modules.Core.Modules.Scripts;
	using Modules.Core.Modules.Scripts.Domain.Locker;
	using Modules.Core.Modules.Scripts.ReworkModules;
	using Modules.Core.Modules.Scripts.ReworkModules.BaseModule;
	using Modules.Core.Modules.Scripts.ReworkModules.Modules;
	using Stats;
	using Queries;
	using UnityEngine;

	[CreateAssetMenu(fileName = "GameCoreModuleConfig", menuName = "Raldetra/Modules/GameCore Module Config ", order = 51)]
	public class Validator : ModuleShowValidator
	{
		public override bool CanShow(BaseModule.AbstractArgs args = null)
		{
			return false;
		}
	}
}
