/*
 * Advances the user's progress after a sub-level, saves it and tells the Animator how many
 * sub-levels remain before moving on.
 */
using Raldetra.GameCore.Extensions;

namespace Raldetra.GameCore.Gameplay.States
{
    public class SubLevelCompleteState : BaseGameState
    {
        protected override void OnEnter()
        {
            base.OnEnter();

            var levelId = User.GetTargetLevelId(GameConfig);
            var subLevels = GameConfig.LevelsConfig.Levels.Find(l => l.SubLevels.Contains(levelId)).SubLevels;
            // Example: with sub-levels [a, b, c] and id b, subLevel is 2 with one left, so
            // CurrentSubLevel becomes 2. With id c, subLevel is 3 with none left, so
            // CurrentSubLevel resets to 0 and CurrentLevelNumber rises.
            var subLevel = subLevels.IndexOf(levelId) + 1;
            var subLevelsLeft = subLevels.Count - subLevel;

            User.Data.CurrentLevelIndex.Value++;
            User.Data.CurrentSubLevel.Value = subLevelsLeft > 0 ? subLevel : 0;
            if (subLevelsLeft == 0)
                User.Data.CurrentLevelNumber++;
            User.Save();
            // The SubLevels parameter is set before the next trigger, so the transition out can
            // branch on how many sub-levels remain.
            Animator.SetInteger(Constants.GameState.Parameters.SubLevels, subLevelsLeft);
            
            OnStateComplete();
        }
    }
}
