/*
 * Wires game-level data into the shared module system. On init it registers a filler that stamps
 * level and sublevel ids onto analytics event parameters. In debug builds it also adds a DebugGame
 * panel to SRDebugger and pins its options. It keeps the loading screen waiting until the injected
 * loading state reports completion.
 */
namespace Raldetra.GameCore.Main
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using Core.Ads;
	using Core.Analytics;
	using Constants;
	using Gameplay.Interfaces;
	using Model;
	using static global::Modules.Core.Modules.Scripts.ReworkModules.BaseModule;
	using SRDebugger;
	using UniRx;
	using UnityEngine;
	using Zenject;
	using Raldetra.GameCore.Gameplay.Interfaces;
	using global::Modules.Core.Modules.Scripts;
	using global::Modules.Core.Modules.Scripts.Loading;
	using global::Modules.Core.Modules.Scripts.Model.Common;
	using global::Modules.Core.Modules.Scripts.Model.User;
	using global::Modules.Core.Modules.Scripts.ReworkModules.Modules;
	using Object = UnityEngine.Object;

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
			// DefaultParameters is added to the analytics filler list, so it can add the level
			// fields to event parameters.
			m_analytics.ParametersFiller.Add(DefaultParameters);
			InitDebug();
		}

		/// <summary>
		/// Calls to InitDebug are compiled in only when at least one of these symbols is defined,
		/// and are dropped otherwise.
		/// </summary>
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEBUG_UNITY")]
		[Conditional("DEBUG_MODULES")]
		private void InitDebug()
		{
			// Container.Instantiate builds DebugGame with injection, which also runs its [Inject]
			// Init.
			SRDebug.Instance.AddOptionContainer(Container.Instantiate<DebugGame>());
			PinDebugCategory(typeof(DebugGame).FullName);
		}

		private void PinDebugCategory(string category)
		{
			// Reaches into SRDebugger's internal service. Any exception is logged as a warning so
			// module init still completes.
			try
			{
				// Matches options by the full type name of their container, which is DebugGame's
				// name as passed from InitDebug.
				var options = SRDebugger.Internal.Service.Options.Options.Where(o => o.Container.GetType().FullName == category);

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

		bool IModuleLoadingWaiter.NeedWaitLoadingScreen() => !m_loadingState.IsComplete;
		
		private Dictionary<string, object> DefaultParameters(Dictionary<string, object> parameters)
		{
			var sublevelId = GetSublevelId();

			// Fills the given dictionary in place, or a new one when it is null, and overwrites
			// any existing values under these keys.
			var ret = parameters ?? new Dictionary<string, object>();
			
			ret[LevelParameters.LEVEL_ID] = $"{m_user.Data.CurrentLevelIndex.Value}";
			ret[LevelParameters.SUBLEVEL_ID] = sublevelId;
			ret[LevelParameters.LEVEL_NAME] = $"{m_user.Data.CurrentLevelNumber}";
			
			return ret;
		}

		private string GetSublevelId()
		{
			var subLevel = m_user.Data.CurrentSubLevel.Value;

			// Sublevels of zero or below are reported as 1, so 0 or -2 gives "1" and 3 gives "3".
			if (subLevel <= 0)
			{
				subLevel = 1;
			}
			
			return $"{subLevel}";
		}
	}
}
