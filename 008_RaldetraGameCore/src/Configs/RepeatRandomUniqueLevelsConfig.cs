using System.Collections.Generic;
using UnityEngine;
using Zenject.Internal;

namespace Raldetra.GameCore.Configs
{
    [CreateAssetMenu]
    public class RepeatRandomUniqueLevelsConfig : RepeatLevelsConfig
    {
        public const string REMAINING_LEVEL_LAST_LEVEL = "rrulc.rlll";
        public const string REMAINING_LEVEL_LAST_INDEX = "rrulc.rlli";
        public const string REMAINING_LEVEL_INDEXES_KEY = "rrulc.rlik";
        public const char REMAINING_LEVEL_INDEXES_SEPARATOR = ',';

        private int[] RemainingLevelIndexes
        {
            get => null;
            set { }
        }

        private int RemainingLevelLastIndex
        {
            get => 0;
            set { }
        }

        private int RemainingLevelLastLevel
        {
            get => 0;
            set { }
        }

        public override LevelsConfig.LevelConfig GetRepeatLevel(int level, List<LevelsConfig.LevelConfig> levels)
        {
            return default(LevelsConfig.LevelConfig);
        }
    }
}
