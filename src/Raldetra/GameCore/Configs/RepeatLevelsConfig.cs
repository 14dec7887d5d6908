/*
 * Base remote config that picks which level to replay for a given level number.
 */
using Raldetra.Core.RemoteConfigs;
using System.Collections.Generic;

namespace Raldetra.GameCore.Configs
{
    public abstract class RepeatLevelsConfig : RemoteConfig
    {
        public abstract LevelsConfig.LevelConfig GetRepeatLevel(int level, List<LevelsConfig.LevelConfig> levels);
    }
}
