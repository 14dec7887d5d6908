/*
 * Reward asset that turns its serialized amount into a coins currency item.
 */
using Modules.Core.Modules.Scripts.Model.Item;
using Modules.Core.Modules.Scripts.Model.Item.Currency;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.Rewards.Configs
{
    [CreateAssetMenu(fileName = "CoinsRewardConfig", menuName = "Configs/CoinsRewardConfig")]
    public class CoinsRewardConfig : RewardConfig
    {
        [SerializeField]
        public double m_value;

        public override IItem GetRewardItem()
        {
            // A new item is built on each call, so callers do not share one instance.
            return new CoinsCurrency { Value = m_value };
        }
    }
}
