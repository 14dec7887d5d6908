/*
 * Fail end state: shows the end window on entry, hides the level on exit, and on completion either
 * restarts the level or returns to the menu. The animator's restart integer counts restarts and is
 * compared with GameConfig.Restarts.
 */
using Raldetra.Core;
using Raldetra.Core.Analytics;
using Raldetra.Core.UI;
using Raldetra.GameCore.Configs;
using Modules.Core.Modules;
using Modules.Core.Modules.Scripts.ReworkModules;
using UnityEngine;
using Zenject;

namespace Raldetra.GameCore.Gameplay.States.LevelEnd
{
    public class LevelFailState : LevelEndState
    {
        [Inject]
        protected IAnalytics Analytics { get; }
        
        [Inject]
        private ModulesController ModulesController { get; }
        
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
        /// The session data is left as the base built it; this only triggers the OnTrackEvent hook,
        /// which does nothing here.
        /// </summary>
        protected override void PreConfigurateSessionData(SessionArgs sessionData)
        {
            OnTrackEvent();
        }

        protected virtual void OnTrackEvent()
        {
        }

        protected override void OnReturnToMenu()
        {
            // Resetting the counter to zero gives the next run the full number of restarts again.
            Animator.SetInteger(Constants.GameState.Parameters.Restarts, 0);
            base.OnReturnToMenu();
        }

        protected override void OnStateComplete()
        {
            // With GameConfig.Restarts = 2, the counter goes 0 → restart (1), then 1 → restart
            // (2), then at 2 the player returns to the menu and the counter resets to 0.
            if (Animator.GetInteger(Constants.GameState.Parameters.Restarts) < GameConfig.Restarts)
                OnLevelRestart();
            else
                OnReturnToMenu();
        }

        protected override void OnLevelRestart()
        {
            Animator.SetInteger(Constants.GameState.Parameters.Restarts, Animator.GetInteger(Constants.GameState.Parameters.Restarts) + 1);
            base.OnLevelRestart();
        }
    }
}
