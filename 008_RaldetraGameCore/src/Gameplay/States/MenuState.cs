using UnityEngine;
using Zenject;

namespace Raldetra.GameCore.Gameplay.States
{
    public class MenuState : BaseGameState
    {
        [Inject] protected UIManager UiManager { get; }

        protected override void OnEnter()
        {
            base.OnEnter();
            
            if (GameState.IsSkipLevel)
            {
                OnStateComplete();
            }
        }

        protected override void OnStateComplete()
        {
            base.OnStateComplete();

            _ = LevelResult.Result != LevelResult.Status.Win ? GameState.MainState : GameState.NextLevel;
        }
        
        protected override void OnExit()
        {
            UiManager.PreCloseWindows();
            
            base.OnExit();
        }
    }
}
