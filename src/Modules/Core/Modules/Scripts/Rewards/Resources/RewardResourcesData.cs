/*
 * Serializable bundle that pairs a reward config with its full-size and small icon sprites, and
 * prints as that config.
 */
using System;
using Modules.Core.Modules.Scripts.Rewards.Configs;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.Rewards.Resources {
    [Serializable]
    public class RewardResourcesData {
        public RewardConfig m_rewardConfig;

        public Sprite m_rewardIconSprite;
        public Sprite m_rewardSmallIconSprite;

        public override string ToString() => m_rewardConfig.ToString();
    }
}
