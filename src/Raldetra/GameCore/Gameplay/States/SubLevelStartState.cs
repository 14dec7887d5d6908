/*
 * Sets the next trigger as soon as it is entered and starts showing the target level as it exits.
 * Once the level is shown, the next trigger is set again on the same Animator, which by then is in
 * the following state.
 */
using Raldetra.GameCore.Extensions;

namespace Raldetra.GameCore.Gameplay.States
{
    public class SubLevelStartState : BaseGameState
    {
        protected override void OnEnter()
        {
            base.OnEnter();
            
            OnStateComplete();
        }

        protected override void OnExit()
        {
            LoadLevel();

            base.OnExit();
        }

        protected virtual void LoadLevel()
        {
            LevelLoader.Show(User.GetTargetLevelId(GameConfig), OnLevelShowed);
        }
        
        protected virtual void OnLevelShowed(LevelInfo levelInfo)
        {
            OnStateComplete();
        }

        /// <summary>
        /// While this state is active, a level fail or complete reloads the level instead of
        /// setting a transition trigger.
        /// </summary>
        protected override void OnLevelFail()
        {
            LoadLevel();
        }
        
        protected override void OnLevelComplete()
        {
            LoadLevel();
        }
    }
}
