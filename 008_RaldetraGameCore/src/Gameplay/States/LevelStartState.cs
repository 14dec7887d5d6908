using Raldetra.Core.Analytics;
using Zenject;

namespace Raldetra.GameCore.Gameplay.States
{
    public class LevelStartState : BaseGameState
    {
        [Inject] protected IAnalytics Analytics { get; }

        protected override void OnEnter()
        {
            base.OnEnter();

            SetLevelParams();

            OnStateComplete();
        }

        protected virtual void SetLevelParams()
        {
            LevelResult.Result = LevelResult.Status.None;
            LevelResult.SubStatus = LevelResult.Status.None;
            GameState.IsSkipLevel = false;
            GameState.OpenLevelData = null;
        }
    }
}
