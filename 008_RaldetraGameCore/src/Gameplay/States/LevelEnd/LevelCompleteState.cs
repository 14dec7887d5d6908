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
        }

        protected override void OnExit()
        {
            base.OnExit();
        }
        
        protected override void PreConfigurateSessionData(SessionArgs sessionData)
        {
            OnTrackEvent();
        }
        
        protected virtual void OnTrackEvent()
        {
            var isMainLevel = !LevelState.IsSubLevelCompleted;
            var levelName = LevelState.GetLevelName();
            var params1 = User.LevelInfo.LevelInfoData.Level;
            var params2 = User.LevelInfo.LevelInfoData.Experience;

            CompleteListener?.OnLevelComplete(isMainLevel, levelName, params1, params2);
        }

        private void OnModuleHide(Module module)
        {
            if (module is ILevelResult)
                return;

            ShowEndWindow();
        }
        
        protected override void OnStateComplete()
        {
            OnStateComplete(LevelResult.Result);
        }
        
        protected override void OnLevelRestart()
        {
            base.OnLevelRestart();

            _ = GameState.MainState;
        }
        
        protected override void OnReturnToMenu()
        {
            OnLevelRestart();
        }
    }
}
