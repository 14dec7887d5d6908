using Content.Scripts.Game;
using Cysharp.Threading.Tasks;
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Gameplay.States.LevelEnd;
using Raldetra.GameCore.UI;
using Modules.Core.Modules.Scripts.ReworkModules;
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

        protected override void OnEnter()
        {
        }

        protected override void OnExit()
        {
        }

        protected override void PreConfigurateSessionData(Raldetra.GameCore.Gameplay.SessionArgs sessionData)
        {
        }

        protected virtual void OnTrackEvent()
        {
        }

        protected override void OnReturnToMenu()
        {
        }

        protected override void OnStateComplete()
        {
        }

        protected override void OnLevelRestart()
        {
        }
    }
}
