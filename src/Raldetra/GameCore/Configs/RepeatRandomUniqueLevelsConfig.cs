/*
 * Picks replay levels at random without repeats until every level flagged RepeatLevel has been
 * used, then starts a fresh round. The pool of unused indexes, the last chosen index and the level
 * it was chosen for are all kept in PlayerPrefs. This lets the round carry over between sessions,
 * and asking again for the same level returns the same pick instead of drawing anew.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Raldetra.GameCore.Configs
{
    [CreateAssetMenu]
    public class RepeatRandomUniqueLevelsConfig : RepeatLevelsConfig
    {
        public const string REMAINING_LEVEL_LAST_LEVEL = "rrulc.rlll";
        public const string REMAINING_LEVEL_LAST_INDEX = "rrulc.rlli";
        public const string REMAINING_LEVEL_INDEXES_KEY = "rrulc.rlik";
        public const char REMAINING_LEVEL_INDEXES_SEPARATOR = ',';

        /// <summary>
        /// Comma-joined indexes into the RepeatLevel-filtered list; an absent key yields an empty
        /// array.
        /// </summary>
        private int[] RemainingLevelIndexes
        {
            get => PlayerPrefs.GetString(REMAINING_LEVEL_INDEXES_KEY, "")
                .Split(REMAINING_LEVEL_INDEXES_SEPARATOR, System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            set => PlayerPrefs.SetString(REMAINING_LEVEL_INDEXES_KEY, string.Join(REMAINING_LEVEL_INDEXES_SEPARATOR, value));
        }

        private int RemainingLevelLastIndex
        {
            get => PlayerPrefs.GetInt(REMAINING_LEVEL_LAST_INDEX, 0);
            set => PlayerPrefs.SetInt(REMAINING_LEVEL_LAST_INDEX, value);
        }

        /// <summary>
        /// Defaults to -1, so the first call with any non-negative level draws a new pick.
        /// </summary>
        private int RemainingLevelLastLevel
        {
            get => PlayerPrefs.GetInt(REMAINING_LEVEL_LAST_LEVEL, -1);
            set => PlayerPrefs.SetInt(REMAINING_LEVEL_LAST_LEVEL, value);
        }

        public override LevelsConfig.LevelConfig GetRepeatLevel(int level, List<LevelsConfig.LevelConfig> levels)
        {
            var repeatLevels = levels.FindAll(x => x.RepeatLevel);

            if (RemainingLevelLastLevel != level)
            {
                var remaining = RemainingLevelIndexes.ToList();
                // An exhausted pool refills with 0..Count-1; for example, three repeat levels give
                // [0,1,2], and drawing 1 leaves [0,2] saved for later calls.
                if (remaining.Count == 0) remaining = Enumerable.Range(0, repeatLevels.Count).ToList();

                RemainingLevelLastIndex = remaining[Random.Range(0, remaining.Count)];
                remaining.Remove(RemainingLevelLastIndex);
                RemainingLevelIndexes = remaining.ToArray();
                RemainingLevelLastLevel = level;
            }

            return repeatLevels[RemainingLevelLastIndex];
        }
    }
}
