using Raldetra.Core.Analytics;
using Raldetra.Core.UI;
using Raldetra.GameCore.UI;
using Modules.Core.Modules;
using UnityEngine;
using Zenject;

namespace Raldetra.GameCore.Gameplay.States.LevelEnd
{
    public abstract class LevelEndState : BaseGameState
    {
        [Inject]
        private SignalBus Signals { get; }
        
        protected virtual bool NeedHideLevelOnExit => false;

        protected override void OnEnter()
        {
        }

        protected override void OnExit()
        {
        }

        protected abstract void PreConfigurateSessionData(SessionArgs sessionData);

        protected void ShowEndWindow()
        {
        }
    }
}
