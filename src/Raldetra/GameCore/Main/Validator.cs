/*
 * A module show validator whose CanShow returns false for any args, null included, so it never
 * allows a show.
 */
namespace Raldetra.GameCore.Main
{
	using Core.Ads;
	using global::Modules.Core.Modules.Scripts;
	using global::Modules.Core.Modules.Scripts.ReworkModules;
	using static global::Modules.Core.Modules.Scripts.ReworkModules.BaseModule;
	using global::Modules.Core.Modules.Scripts.ReworkModules.Modules;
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
