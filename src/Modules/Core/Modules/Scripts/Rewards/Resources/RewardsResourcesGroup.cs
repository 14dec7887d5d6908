/*
 * Serializable wrapper around an array of reward resource data entries.
 */
using System;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.Rewards.Resources
{
    [Serializable]
    public class RewardsResourcesGroup
    {
        public RewardResourcesData[] m_rewardResourcesDatas;
    }
}
