/*
 * Maps a global level index onto level ids from the remote Levels list, which is read as
 * consecutive groups of sub-levels. GetLevelConfig first looks for the index inside those groups.
 * Past the last group, it passes the overflow count to the serialized repeat strategy, which picks
 * a level marked for repetition.
 */
namespace Raldetra.GameCore.Configs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Raldetra.Core.RemoteConfigs;
    using Raldetra.GameCore.Attributes;
    using Newtonsoft.Json;
    using UnityEngine;
    using Zenject;

    [CreateAssetMenu(fileName = nameof(LevelsConfig), menuName = CONFIGS_PATH + nameof(LevelsConfig))]
    public class LevelsConfig : RemoteConfig
    {
        [SerializeField] private RepeatLevelsConfig m_repeatLevelsConfig;

        [RemoteJSONField] public List<LevelConfig> Levels;

        [Inject]
        private void Init(DiContainer container)
        {
        }

        public virtual LevelConfig GetLevelConfig(int levelIndex)
        {
            // TryGetLevelConfig fills this fresh instance in place, and its SubLevels stays null.
            var levelConfig = new LevelConfig();

            if(TryGetLevelConfig(levelConfig, levelIndex))
            {
                return levelConfig;
            }

            return GetRepeatLevel(levelIndex);
        }

        /// <summary>
        /// Walks the groups while totalLeveled counts the sub-levels passed so far. With group
        /// sizes 3 and 2, index 4 skips the first group (4 is not below 3, so the total becomes 3)
        /// and lands on SubLevels[1] of the second; index 5 falls through and returns false.
        /// </summary>
        protected virtual bool TryGetLevelConfig(LevelConfig levelConfig, int index)
        {
            int totalLeveled = 0;

            for(int i = 0; i < Levels.Count; i++)
            {
                LevelConfig l = Levels[i];
                int subLevelIndex = index - totalLeveled;

                if(subLevelIndex >= 0 && subLevelIndex < l.SubLevels.Count)
                {
                    levelConfig.LevelId = l.SubLevels[subLevelIndex];
                    levelConfig.RepeatLevel = l.RepeatLevel;
                    return true;
                }

                totalLeveled += l.SubLevels.Count;
            }

            return false;
        }

        protected virtual LevelConfig GetRepeatLevel(int level)
        {
            // Subtracting the total sub-level count turns the first index past the end into zero,
            // so with 5 sub-levels index 5 becomes repeat level 0. The first sub-level of the
            // chosen group becomes the level id.
            var repeatLevel = m_repeatLevelsConfig.GetRepeatLevel(level - Levels.Sum(l => l.SubLevels.Count), Levels);
            return new LevelConfig { LevelId = repeatLevel.SubLevels[0], RepeatLevel = repeatLevel.RepeatLevel };
        }

        [ContextMenu(nameof(ToJson))]
        private void ToJson()
        {
            SerializeConfig(Levels);
        }

        [Serializable]
        public class LevelConfig
        {
            [JsonProperty] public string LevelId;
            [JsonProperty] public bool RepeatLevel;

            [JsonProperty]
            [LevelId]
            public List<string> SubLevels;
        }
    }
}
