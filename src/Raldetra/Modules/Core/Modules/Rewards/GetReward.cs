/*
 * Grants reward configs to the injected user and reports each grant to analytics; only coin
 * rewards are handled, and any other config type passes through both overloads without effect.
 */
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

        /// <summary>
        /// Adds the reward item's value to the user's coins, then logs the source id and the new
        /// total; with 100 coins and a 50-coin reward, coins_total is 150.
        /// </summary>
        public virtual void Apply(RewardConfig config)
        {
            switch (config)
            {
                case CoinsRewardConfig _:
                {
                    User.CoinsCount += config.GetRewardItem().Value;

                    var analyticsEvent = new AnalyticsEvent("reward");
                    analyticsEvent.AddParameter("coins_source", config.Id);
                    analyticsEvent.AddParameter("coins_total", User.CoinsCount);
                    Analytics.CustomEvent(analyticsEvent);
                    break;
                }
            }
        }

        /// <summary>
        /// Same as the single-argument overload, with the placement added as an extra analytics
        /// parameter.
        /// </summary>
        public virtual void Apply(RewardConfig config, string placement)
        {
            switch (config)
            {
                case CoinsRewardConfig _:
                {
                    User.CoinsCount += config.GetRewardItem().Value;

                    var analyticsEvent = new AnalyticsEvent("reward");
                    analyticsEvent.AddParameter("coins_source", config.Id);
                    analyticsEvent.AddParameter("coins_placement", placement);
                    analyticsEvent.AddParameter("coins_total", User.CoinsCount);
                    Analytics.CustomEvent(analyticsEvent);
                    break;
                }
            }
        }
    }
}
