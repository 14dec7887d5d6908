/*
 * Two repeat strategies for LevelsConfig that choose among the entries whose RepeatLevel flag is
 * set: one cycles through them in list order, and the other draws one at random on each call.
 */
namespace Raldetra.GameCore.Configs
{
    using System.Collections.Generic;
    using UnityEngine;

    [CreateAssetMenu(fileName = nameof(RepeatQueueLevelsConfig),
        menuName = CONFIGS_PATH + nameof(RepeatQueueLevelsConfig))]
    public class RepeatQueueLevelsConfig : RepeatLevelsConfig
    {
        public override LevelsConfig.LevelConfig GetRepeatLevel(int level,
            List<LevelsConfig.LevelConfig> levels)
        {
            var repeatLevels = levels.FindAll(l => l.RepeatLevel);
            // The index wraps, so with three flagged levels, repeat level 4 picks the second (4 %
            // 3 = 1). At least one level must be flagged, since a zero count makes the modulo
            // throw.
            var levelId = repeatLevels[level % repeatLevels.Count].LevelId;
            // Returns the first entry in the full list whose LevelId matches, or null when none
            // does.
            return levels.Find(x => x.LevelId == levelId);
        }
    }

    [CreateAssetMenu(fileName = nameof(RepeatRandomLevelsConfig),
        menuName = CONFIGS_PATH + nameof(RepeatRandomLevelsConfig))]
    public class RepeatRandomLevelsConfig : RepeatLevelsConfig
    {
        public override LevelsConfig.LevelConfig GetRepeatLevel(int level,
            List<LevelsConfig.LevelConfig> levels)
        {
            var repeatLevels = levels.FindAll(x => x.RepeatLevel);
            // Unity's integer Random.Range excludes the upper bound, so every flagged entry can be
            // drawn.
            return repeatLevels[Random.Range(0, repeatLevels.Count)];
        }
    }
}
