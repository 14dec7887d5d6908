/*
 * Looks up the level config at the user's current level index in the game config and returns its
 * level id, or an empty string when that index has no config.
 */
namespace Raldetra.GameCore.Extensions
{
    using Raldetra.GameCore.Model;
    using global::Modules.Core.Modules.Scripts.Model.User;

    public static class UserExtension
    {
        public static string GetTargetLevelId(this User user, GameCoreConfig gameConfig)
        {
            var levelIndex = user.Data.CurrentLevelIndex.Value;
            var levelConfig = gameConfig.LevelsConfig.GetLevelConfig(levelIndex);

            if(levelConfig != null)
            {
                return levelConfig.LevelId;
            }

            return "";
        }
    }
}
