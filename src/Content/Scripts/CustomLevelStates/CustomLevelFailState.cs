/*
 * Handles a failed level: on entry it shows the end window and, while session data is configured,
 * sends a level_fail analytics event built from LevelController values. On completion it either
 * restarts the level or returns to the menu. The restart count is kept in an Animator integer
 * parameter, so it persists across entries into this state.
 */
using Content.Scripts.Game;
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Gameplay.States.LevelEnd;
using Raldetra.GameCore.UI;
using Modules.Core.Modules.Scripts.ReworkModules;
using System.Collections.Generic;
using Raldetra.GameCore.Gameplay;
using Zenject;

namespace Content.Scripts.CustomLevelStates
{
    public class CustomLevelFailState : LevelEndState
    {
        [Inject] protected IAnalytics Analytics { get; }
        [Inject] private ModulesController ModulesController { get; }
        
        [Inject] protected SignalBus m_SignalBus { get; }
        [Inject] protected UIManager UiManager { get; }
        [Inject] protected LevelController LevelController { get; }

        protected override bool NeedHideLevelOnExit => true;

        protected override void OnEnter()
        {
            base.OnEnter();

            ShowEndWindow();
        }

        protected override void OnExit()
        {
            base.OnExit();
        }

        /// <summary>
        /// Overrides the base without calling it, so sending the fail event is the only work done
        /// here.
        /// </summary>
        protected override void PreConfigurateSessionData(Raldetra.GameCore.Gameplay.SessionArgs sessionData)
        {
            OnTrackEvent();
        }

        protected virtual void OnTrackEvent()
        {
            Analytics.CustomEvent("level_fail", new Dictionary<string, object>
            {
                { "level", User.Data.CurrentLevelNumber },
                { "death_source", LevelController.DeathSourceName },
                { "last_item", LevelController.LastItemName }
            });
        }

        protected override void OnReturnToMenu()
        {
            Animator.SetInteger(Raldetra.GameCore.Constants.GameState.Parameters.Restarts, 0);
            base.OnReturnToMenu();
        }

        protected override void OnStateComplete()
        {
            // Restarts while the counter is below GameConfig.Restarts. With Restarts 2, fails at
            // counts 0 and 1 restart the level (the counter becomes 1, then 2). The third fail, at
            // 2, returns to the menu, which resets the counter to 0.
            if (Animator.GetInteger(Raldetra.GameCore.Constants.GameState.Parameters.Restarts) < GameConfig.Restarts)
                OnLevelRestart();
            else
                OnReturnToMenu();
        }

        protected override void OnLevelRestart()
        {
            Animator.SetInteger(Raldetra.GameCore.Constants.GameState.Parameters.Restarts, Animator.GetInteger(Raldetra.GameCore.Constants.GameState.Parameters.Restarts) + 1);
            base.OnLevelRestart();
        }
    }
}
