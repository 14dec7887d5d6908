namespace Raldetra.GameCore.Main
{
	using Gameplay.Bonus;
	using Core.Ads;
	using Core.Query;
	using Gameplay.Currency.Queries;
	using Gameplay.Interfaces;
	using Gameplay.Interfaces.Configs;
	using Model;
	using Model.RemoteConfig.Parameters.Temp;
	using Modules.Core.Modules.Reusable.Command;
	using Modules.Core.Modules.Scripts;
	using Modules.Core.Modules.Scripts.Api.Common;
	using Modules.Core.Modules.Scripts.Api.Common.Queries;
	using Modules.Core.Modules.Scripts.Api.State;
	using Modules.Core.Modules.Scripts.Api.State.Queries;
	using Modules.Core.Modules.Scripts.Domain.Loading;
	using Modules.Core.Modules.Scripts.Domain.Reward;
	using Modules.Core.Modules.Scripts.Domain.Zenject;
	using Modules.Core.Modules.Scripts.Loading;
	using Modules.Core.Modules.Scripts.Model.Settings;
	using Stats;
	using Queries;
	using SRDebugger;
	using UnityEngine;
	using Zenject;

	[CreateAssetMenu(fileName = "GameCoreInstaller", menuName = "Raldetra/Install/GameCore Installer")]
	public class Installer : ScriptableModuleInstaller
	{
		public override void InstallBindings(DiContainer container)
		{
			
		}
	}
}
