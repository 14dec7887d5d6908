/*
 * Starts a level: after the base entry and an empty SetLevelParams hook for subclasses, it fires
 * LevelStart, which LevelController uses to reset per-level values and count played games, then
 * completes at once.
 */
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Gameplay.States;
using Raldetra.GameCore.UI;
using Content.Scripts.Signals;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Zenject;

namespace Content.Scripts.CustomLevelStates
{
    public class CustomLevelStartState : BaseGameState
    {
        [Inject] protected IAnalytics Analytics { get; }
        [Inject] protected SignalBus m_SignalBus { get; }
        [Inject] protected UIManager UiManager { get; }
        
        protected override void OnEnter()
        {
            base.OnEnter();

            SetLevelParams();
            m_SignalBus.Fire(new LevelStart());

            OnStateComplete();
        }

        protected virtual void SetLevelParams()
        {
        }
    }
}
