namespace Raldetra.GameCore.Extensions
{
    using Raldetra.GameCore.Model;
    using Modules.Core.Modules.Scripts.Model.User;

    public static class UserExtension
    {
        public static string GetTargetLevelId(this User user, GameCoreConfig gameConfig)
        {
            var levelId = user.LevelId.Value;
            var levelConfig = gameConfig.LevelsConfig.GetLevelConfig(levelId);

            if(levelConfig != null)
            {
                return levelConfig.LevelId;
            }

            return "";
        }
    }
}
