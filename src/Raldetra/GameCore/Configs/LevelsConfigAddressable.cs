/*
 * Resolves level ids to addressable asset references through two parallel arrays. LevelInfos[i]
 * names the asset stored at Levels[i], so both arrays must stay in the same order, and Levels must
 * be at least as long as LevelInfos.
 */
namespace Raldetra.GameCore.Configs
{
    using System;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.AddressableAssets;

    [CreateAssetMenu(fileName = nameof(LevelsConfigAddressable),
        menuName = nameof(LevelsConfigAddressable))]
    public class LevelsConfigAddressable : ScriptableObject
    {
        [SerializeField]
        public AssetReference[] Levels;

        [SerializeField]
        public LevelInfo[] LevelInfos;

        [Serializable]
        public class LevelInfo
        {
            [SerializeField]
            public string Name;

            [SerializeField]
            public bool NeedInstantiate;
        }

        public AssetReference GetLevel(string levelId)
        {
            // Returns the reference at the first matching position, or null when no info carries
            // the id.
            for(var i = 0; i < LevelInfos.Length; i++)
            {
                if(LevelInfos[i].Name == levelId)
                {
                    return Levels[i];
                }
            }

            return null;
        }

        public LevelInfo GetLevelInfo(string levelId)
        {
            // Also yields null when LevelInfos is unassigned.
            return LevelInfos?.FirstOrDefault(x => x.Name == levelId);
        }
    }
}
