/*
 * Level-end state for a won level. On entering, it closes each active module marked HideOnLevelEnd
 * and shows the end window. It marks the session as a win, and on completion it tells the optional
 * listener the current level number before the base completion runs. Returning to the menu goes
 * through the restart path.
 */
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Configs;
using Raldetra.GameCore.Gameplay;
using Raldetra.GameCore.Gameplay.States.LevelEnd;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using UnityEngine;
using Zenject;

namespace Content.Scripts.CustomLevelStates
{
	public class CustomLevelCompleteState : LevelEndState
	{
		[Inject]
		protected IAnalytics Analytics { get; }

		/// <summary>
		/// Optional, so it may be null; OnTrackEvent guards the call with ?.
		/// </summary>
		[InjectOptional]
		protected ILevelCompleteListener CompleteListener { get; }
		
		[Inject]
		protected SignalBus m_SignalBus { get; }

		[Inject]
		protected UIManager UiManager { get; }

		[Inject]
		protected Content.Scripts.Game.LevelController LevelController { get; }

		[Inject] private ModulesController m_modulesController;
		
		protected override void OnEnter()
		{
			base.OnEnter();

			foreach (var module in m_modulesController.ActiveModules)
			{
				// Null entries in the active list are skipped, not treated as errors.
				if (module == null) continue;

				if (module.HideOnLevelEnd)
					module.Close();
			}

			ShowEndWindow();
		}

		protected override void OnExit()
		{
			base.OnExit();
		}

		protected override void PreConfigurateSessionData(SessionArgs sessionData)
		{
			sessionData.IsWin = true;
		}
		
		protected virtual void OnTrackEvent()
		{
			CompleteListener?.OnLevelComplete(User.Data.CurrentLevelNumber);
		}
		
		protected override void OnStateComplete()
		{
			Debug.Log("Custom Level Complete State || OnStateComplete()");

			// The listener is notified before the base completion continues the flow.
			OnTrackEvent();

			Debug.Log("Custom Level Complete State || Continue");
			base.OnStateComplete();
		}

		protected override void OnLevelRestart()
		{
			base.OnLevelRestart();
		}

		protected override void OnReturnToMenu()
		{
			// Returning to the menu behaves exactly like a restart.
			OnLevelRestart();
		}
	}
}
