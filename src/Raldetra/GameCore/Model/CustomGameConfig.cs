/*
 * Game tunables stored as an asset, created from the Config/Data/CustomGameConfig asset menu and
 * derived from RemoteConfig. Each private field is set in the inspector, exposed through a
 * read-only property, and tagged with a RemoteInt, RemoteBool or RemoteJSON attribute matching its
 * kind. Coin amounts per income kind are looked up from a list, and the camera offset is a nested
 * float triple that can be read as is or scaled down by 100.
 */
using System.Collections.Generic;
using System.Linq;
using AssetsContent.Scripts.Game.Skins;
using Content.Scripts.BaseCharacters.Enemy;
using Raldetra.Core.RemoteConfigs;
using UnityEngine;

namespace Raldetra.GameCore.Model
{
    [CreateAssetMenu(fileName = "CustomGameConfig", menuName = "Config/Data/CustomGameConfig")]
    public class CustomGameConfig : RemoteConfig
    {
        [SerializeField, Header("Money set")]
        [RemoteIntField]
        private int winReward;
        
        [SerializeField, Header("Shop settings")]
        [RemoteIntField]
        private int randomSkinCost;

        [SerializeField]
        [RemoteIntField]
        private int adsCoinsAdd;

        [SerializeField]
        [RemoteJSONField, Header("Income settings")]
        private List<CoinIncomeData> coinIncomeDatas;

        [SerializeField, Header("Banner settings")]
        [RemoteBoolField]
        private bool displayBanner;

        [SerializeField]
        [RemoteIntField]
        private int showBannerLevel;

        [SerializeField, Header("Camera settings")]
        [RemoteIntField]
        private int cameraAngleX;
        [SerializeField]
        [RemoteIntField]
        private int cameraFov;
        [SerializeField]
        [RemoteJSONField]
        private Vector3Serialized cameraOffset;
        [SerializeField, Header("Difficulty Settings")]
        [RemoteJSONField]
        private EnemyDifficultyData m_enemyDifficultyData;
        /// <summary>
        /// Serialized only; unlike the other tunables it carries no remote attribute.
        /// </summary>
        [SerializeField]
        private DifficultyEnum m_levelDifficulty;

        /// <summary>
        /// Returns CoinsCount of the first list entry whose IncomeType matches, so if a type
        /// appears twice only the earlier entry counts.
        /// </summary>
        public int GetCoinsCount(IncomeType type)
        {
           return coinIncomeDatas.FirstOrDefault(x => x.IncomeType == type).CoinsCount;
        }

        public int ShowBannerLevel => showBannerLevel;
        public bool DisplayBanner => displayBanner;
        public EnemyDifficultyData EnemyDifficultyData => m_enemyDifficultyData;
        public DifficultyEnum LevelDifficulty => m_levelDifficulty;
        public int WinReward => winReward;
        public int CameraFov => cameraFov;
        public int AdsCoinsAdd => adsCoinsAdd;
        public int CameraAngleX => cameraAngleX;
        public int RandomSkinCost => randomSkinCost;
        public Vector3Serialized CameraOffset => cameraOffset;

        [System.Serializable]
        public class Vector3Serialized
        {
            public float x, y, z;
            public Vector3 GetVector()
            {
                return new Vector3(x, y, z);
            }
            
            /// <summary>
            /// Divides each component by 100 as floats, so (250, 0, -50) becomes (2.5, 0, -0.5).
            /// </summary>
            public Vector3 GetDividedVector()
            {
                return new Vector3(x / 100, y / 100, z / 100);
            }
        }
    }
}
