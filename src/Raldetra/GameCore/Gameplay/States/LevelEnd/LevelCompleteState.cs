/*
 * End state for a won level. On entry it closes modules flagged to hide at level end, resets the
 * Animator's restart count, may show the rate-us module and shows the end window. It also marks
 * the session data as a win and reports the completed level number.
 */
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Gameplay.Interfaces;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Zenject;

namespace Raldetra.GameCore.Gameplay.States.LevelEnd
{
    public class LevelCompleteState : LevelEndState
    {
        [Inject] protected IAnalytics Analytics { get; }
        
        [Inject(Optional = true)] protected ILevelCompleteListener CompleteListener { get; }
        
        [Inject] private ModulesController m_modulesController;

        protected override void OnEnter()
        {
            base.OnEnter();
            
            foreach (var module in m_modulesController.ActiveModules)
                if (module.HideOnLevelEnd)
                    module.Close();

            // The restart counter goes back to zero once a level is won, so the next level starts
            // its count fresh.
            Animator.SetInteger(Constants.GameState.Parameters.Restarts, 0);
            // The rate-us module appears only when the config enables it and the modules loader
            // allows it.
            if (GameConfig.ShowRateUs && ModulesLoader.Instance().IsCanShow("RateUsModule", null)) m_modulesController.ShowModule("RateUsModule");
            ShowEndWindow();
        }

        protected override void OnExit()
        {
            base.OnExit();
        }
        
        protected override void PreConfigurateSessionData(SessionArgs sessionData)
        {
            sessionData.IsWin = true;
            OnTrackEvent();
        }
        
        protected virtual void OnTrackEvent()
        {
            // CompleteListener is an optional binding, so the call is skipped when none is bound.
            CompleteListener?.OnLevelComplete(User.Data.CurrentLevelNumber);
        }

        private void OnModuleHide(Module module)
        {
            if (module is ILevelResult)
                return;

            ShowEndWindow();
        }
        
        protected override void OnStateComplete()
        {
            base.OnStateComplete();
        }
        
        protected override void OnLevelRestart()
        {
            base.OnLevelRestart();
        }
        
        /// <summary>
        /// Leaving for the menu from this state fires the restart trigger rather than ToMenu.
        /// </summary>
        protected override void OnReturnToMenu()
        {
            OnLevelRestart();
        }
    }
}
