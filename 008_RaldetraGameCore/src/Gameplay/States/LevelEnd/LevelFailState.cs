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
        
        protected override void OnEnter()
        {
        }

        protected override void OnExit()
        {
        }

        protected override void PreConfigurateSessionData(SessionArgs sessionData)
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
