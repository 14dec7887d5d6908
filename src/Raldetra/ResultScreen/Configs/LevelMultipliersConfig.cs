/*
 * Holds remotely configured multiplier lists, each tied to a starting level, and picks one
 * multiplier at random for a given level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldetra.Core.RemoteConfigs;
using Newtonsoft.Json;
using UnityEngine;
namespace Raldetra.ResultScreen.Configs
{
    [CreateAssetMenu(fileName = "LevelMultipliersConfig", menuName = "Raldetra/Modules/ResultScreen/LevelMultipliersConfig")]
    public class LevelMultipliersConfig : RemoteConfig
    {
        [Serializable]
        public class LevelMultipliersItem
        {
            [JsonProperty]
            public int m_level;
            [JsonProperty]
            public int[] m_multipliers;
        }
        [RemoteJSONField]
        public List<LevelMultipliersItem> m_levelMultipliersItems;
        [RemoteIntField]
        public int m_showMultiplierEachLevel;

        public int GetMultiplier(int level, System.Random random)
        {
            // Takes the last item in list order whose m_level is at or below level. With items 1,
            // 5 and 10 in that order, level 7 gets the 5 entry. No match throws.
            var item = m_levelMultipliersItems.Last(i => i.m_level <= level);
            // The index is uniform in [0, Length), and an empty array throws.
            return item.m_multipliers[random.Next(item.m_multipliers.Length)];
        }
    }
}
