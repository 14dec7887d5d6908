using Content.Scripts.Gameplay.BonusLevel;
using Raldetra.Content.Save.Save.Scripts.Wallet;
using Raldetra.Core.Analytics;
using Raldetra.Core.Utils.Extensions;
using Raldetra.GameCore.Configs;
using Raldetra.GameCore.Gameplay;
using Raldetra.GameCore.Gameplay.States.LevelEnd;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Zenject;

namespace Content.Scripts.CustomLevelStates
{
	public class CustomLevelCompleteState : LevelEndState
	{
		[Inject]
		protected IAnalytics Analytics { get; }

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

			foreach (var module in m_modulesController.Modules)
			{
				if (module == null) continue;

				module.OnHide += OnModuleHide;
			}
		}

		protected override void OnExit()
		{
			base.OnExit();
		}

		protected override void PreConfigurateSessionData(SessionArgs sessionData)
		{
			sessionData.ConfigurateTarget = LevelController.ActiveSession.CurrentTarget;
		}
		
		protected virtual void OnTrackEvent()
		{
		}

		private void OnModuleHide(Module module)
		{
			Logout("On Module Hide");

			module.OnHide -= OnModuleHide;

			var manager = m_modulesController;
			if (manager == null || !manager.IsBonusCheckpoint)
			{
				Logout("Custom Level Complete State || Continue");
				Continue();
			}
		}
		
		protected override void OnStateComplete()
		{
			Logout("Custom Level Complete State || OnStateComplete()");

			OnTrackEvent();

			var manager = LevelController.ActiveSession.ModulesManager as ModulesController;
			if (manager != null)
			{
				Logout("Custom Level Complete State || OnMarkForCompleteKey()");
				manager.OnMarkForCompleteKey(WorldKeyLocations.ON_LEVEL_COMPLETE);
			}
			else
			{
				Logout("Custom Level Complete State || Continue");
				Continue();
			}
		}

		protected override void OnLevelRestart()
		{
			LevelController.RestartSession();
		}

		protected override void OnReturnToMenu()
		{
			LevelController.ReturnToMenu();
		}
	}
}
