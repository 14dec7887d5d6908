namespace Raldetra.GameCore.Gameplay.States
{
    public class SubLevelCompleteState : BaseGameState
    {
        protected override void OnEnter()
        {
            base.OnEnter();
            
            OnStateComplete();
        }
    }
}
