/*
 * Pass-through state: on entry it runs the SetLevelParams hook, which is empty by default, then
 * sets the next trigger at once.
 */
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
        }
    }
}
