namespace Raldetra.GameCore.Main
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using Core.Ads;
	using Core.Ads.Queries;
	using Core.Analytics;
	using Core.Query;
	using Gameplay.Bonus;
	using Gameplay.CallBacks.Queries;
	using Gameplay.Currency.Queries;
	using Gameplay.Interfaces;
	using Model;
	using Modules.Core.Modules.Scripts.Api.Common;
	using Modules.Core.Modules.Scripts.Api.Common.Queries;
	using Modules.Core.Modules.Scripts.Api.Reward.Commands;
	using Modules.Core.Modules.Scripts.Api.State;
	using Modules.Core.Modules.Scripts.Api.State.Queries;
	using Modules.Core.Modules.Scripts.Conditions.Commands;
	using Modules.Core.Modules.Scripts.Domain.Definitions;
	using Modules.Core.Modules.Scripts.Domain.Loading;
	using Modules.Core.Modules.Scripts.Domain.Reward;
	using Modules.Core.Modules.Scripts.ModuleParameters.Common;
	using Modules.Core.Modules.Scripts.ReworkModules.BaseModule;
	using Raldetra.Stats;
	using Queries;
	using Reward;
	using SRDebugger;
	using UniRx;
	using UnityEngine;
	using Zenject;
	using Raldetra.GameCore.Gameplay.Interfaces;
	using Modules.Core.Modules.Scripts;
	using Modules.Core.Modules.Scripts.Loading;
	using Modules.Core.Modules.Scripts.Model.Common;
	using Modules.Core.Modules.Scripts.Model.Common.Types;
	using Modules.Core.Modules.Scripts.Model.User;
	using Modules.Core.Modules.Scripts.ModuleParameters.Common.Widgets;
	using Modules.Core.Modules.Scripts.ReworkModules.Modules;
	using Object = UnityEngine.Object;
	using Gameplay.Interfaces.Configs;

	public class GameCoreModule : Module, IModuleLoadingWaiter
	{
		[Inject] private ILoadingState m_loadingState;
		
		[Inject] private IAnalytics m_analytics;
		
		[Inject] private User m_user;
		
		/// <summary>
		/// Конфиг игры
		/// </summary>
		[Inject]
		private GameCoreConfig Config { get; }
		
		protected override void OnInit()
		{
			InitDebug();
		}

		[Conditional("UNITY_EDITOR")]
		[Conditional("DEBUG_UNITY")]
		[Conditional("DEBUG_MODULES")]
		private void InitDebug()
		{
			PinDebugCategory(typeof(DebugGame).FullName);
		}

		private void PinDebugCategory(string category)
		{
			try
			{
				var options = SRDebugger.Internal.Service.Options.Options.Where(o => o.Category == category);

				foreach (var optionDefinition in options)
				{
					SRDebugger.Internal.Service.PinnedUI.Pin(optionDefinition);
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogWarning($"GameCoreModule.PinDebugCategory exception {e}");
			}
		}

		bool IModuleLoadingWaiter.IsLoadingFinished() => !Config.IsCharactersEmpty;
		
		private Dictionary<string, object> DefaultParameters(Dictionary<string, object> parameters)
		{
			var sublevelId = GetSublevelId();

			var ret = parameters ?? new Dictionary<string, object>();
			
			ret[LevelParameters.LEVEL_ID] = $"{m_user.Levels.FromDisplayNumber(m_user.Levels.Current.DisplayNumber - 1).Progress.Condition.LocalNumber}";
			ret[LevelParameters.SUBLEVEL_ID] = sublevelId;
			ret[LevelParameters.LEVEL_NAME] = $"{m_user.Levels.Current.DisplayNumber}";
			
			return ret;
		}

		private string GetSublevelId()
		{
			var sublevelType = m_user.Levels.Current.Progress.Condition.Sublevel ?? 0;

			if (sublevelType <= 0)
			{
				sublevelType = 1;
			}
			
			return $"{sublevelType}";
		}
	}
}
