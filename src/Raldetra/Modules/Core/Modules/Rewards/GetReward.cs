using Raldetra.Core.Analytics;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.Rewards.Configs;
using UnityEngine;
using Zenject;

namespace Raldetra.Modules.Core.Modules.Rewards
{
    public class GetReward : MonoBehaviour
    {
        [Inject]
        protected User User { get; }

        [Inject]
        protected IAnalytics Analytics { get; }

        public virtual void Apply(RewardConfig config)
        {
            switch (config)
            {
                case CoinsRewardConfig _:
                {
                    User.CoinsCount += config.GetRewardItem().Value;

                    var at = new AnalyticsEvent("reward");
                    at.AddParameter("coins_source", config.Id);
                    at.AddParameter("coins_total", User.CoinsCount);
                    Analytics.CustomEvent(at);
                    break;
                }
            }
        }

        public virtual void Apply(RewardConfig config, string placement)
        {
            switch (config)
            {
                case CoinsRewardConfig _:
                {
                    User.CoinsCount += config.GetRewardItem().Value;

                    var at = new AnalyticsEvent("reward");
                    at.AddParameter("coins_source", config.Id);
                    at.AddParameter("coins_placement", placement);
                    at.AddParameter("coins_total", User.CoinsCount);
                    Analytics.CustomEvent(at);
                    break;
                }
            }
        }
    }
}
