/*
 * Base state for the end of a level: on entry it builds session data from the animator's restart
 * counter, lets the subclass fill it, stores it as the last session and may hide the level early.
 * Completion then waits for the result screen module to be hidden, or happens at once if no such
 * module is configured. The ModuleHided subscription lives exactly from OnEnter to OnExit.
 */
using System.Linq;
using Raldetra.Core.Analytics;
using Raldetra.Core.UI;
using Raldetra.GameCore.UI;
using Modules.Core.Modules;
using Modules.Core.Modules.Scripts.ReworkModules;
using UnityEngine;
using Zenject;

namespace Raldetra.GameCore.Gameplay.States.LevelEnd
{
    public abstract class LevelEndState : BaseGameState
    {
        private const string ResultScreenModule = "ResultScreenModule";

        [Inject]
        private SignalBus Signals { get; }

        [Inject]
        private ModulesController ModulesController { get; }
        
        protected virtual bool NeedHideLevelOnExit => false;

        protected override void OnEnter()
        {
            // The restart count is read from the animator, where the fail state keeps it across
            // restarts.
            var sessionData = new SessionArgs { RestartsCount = Animator.GetInteger(Constants.GameState.Parameters.Restarts) };
            PreConfigurateSessionData(sessionData);
            GameCoreDataModel.LastSessionData = sessionData;

            if (GameConfig.UnloadLevelBeforeResult)
                LevelLoader.TryHideCurrentLevel();

            // Subscribed here and removed in OnExit so a hidden result screen completes only the
            // state that is active.
            Signals.Subscribe<ModuleHided>(OnModuleHided);
        }

        protected override void OnExit()
        {
            Signals.Unsubscribe<ModuleHided>(OnModuleHided);

            if (NeedHideLevelOnExit)
                LevelLoader.TryHideCurrentLevel();
        }

        protected abstract void PreConfigurateSessionData(SessionArgs sessionData);

        protected void ShowEndWindow()
        {
            // Without a configured result screen module, nothing would ever raise the awaited
            // signal, so the state completes immediately.
            if (ModulesController.Configs.Any(config => config.Name == ResultScreenModule))
                ModulesController.ShowModule(ResultScreenModule, GameCoreDataModel.LastSessionData);
            else
                OnStateComplete();
        }

        private void OnModuleHided(ModuleHided signal)
        {
            // Other modules being hidden are ignored; only the result screen ends the state.
            if (signal.Target.TypeName == ResultScreenModule)
                OnStateComplete();
        }
    }
}
