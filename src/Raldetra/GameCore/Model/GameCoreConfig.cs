/*
 * A ScriptableObject remote-config asset that holds game-flow switches and a restart count. It
 * also serializes references to a LevelsConfig and a LevelsConfigAddressable and exposes both
 * read-only. It can be created from the editor's asset menu.
 */
using Raldetra.GameCore.Configs;
using UnityEngine;
using Zenject;

namespace Raldetra.GameCore.Model
{
    [CreateAssetMenu(fileName = "GameCoreConfig", menuName = "Raldetra/GameCore/GameCoreConfig", order = 1)]
    public class GameCoreConfig : Core.RemoteConfigs.RemoteConfig
    {
        public bool UnloadLevelBeforeResult;
        public bool LevelPreLoads;
        public bool ShowMenu;
        public bool ShowLevelOnMenu;
        public bool ShowRateUs;
        public int Restarts;

        /// <summary>
        /// Assigned in the inspector; the public properties below only read these fields.
        /// </summary>
        [SerializeField] private LevelsConfig m_levelsConfig;
        [SerializeField] private LevelsConfigAddressable m_levelsConfigAddressable;

        public LevelsConfig LevelsConfig => m_levelsConfig;
        public LevelsConfigAddressable LevelsConfigAddressable => m_levelsConfigAddressable;

        [Inject]
        private void Init(DiContainer container)
        {
        }
    }
}
