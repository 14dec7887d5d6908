using Raldetra.Core.Analytics;
using Raldetra.Modules.Core.Modules.Analytics;
using Raldetra.StorageModule.Storages;
using Raldetra.StorageModule.Storages.Rewards;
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
            PlayerVO player = GameStorage.Instance.Player;
            switch (config)
            {
                case DailyBonusConfig _:
                {
                    player.DailyBonusCount -= 1;

                    User.Coins += config.Coins;
                    var coinsToPowerups = User.Coins;
                    User.Coins -= config.Chips;

                    User.FoundHelpers.ChangeCount(HelperObjectType.FindHelper, config.FindHelperCount);
                    User.RemoveHelpers.ChangeCount(HelperObjectType.RemoveHelper, config.RemoveHelperCount);

                    Analytics.TrackSimpleEvent("daily_bonus", "daily_bonus");

                    var at = AnalyticEvents.GetParametrizedEvent("daily_bonus");
                    at.SetParameter("daily_bonus_count", player.DailyBonusCount);
                    at.SetParameter("daily_bonus_game_total_count", player.GameTotalCount);
                    at.SetParameter("daily_bonus_last_game_total_count", player.LastGameTotalCount);
                    at.SetParameter("daily_bonus_get_type", 0);
                    at.SetParameter("coins_source", "start_sound");
                    at.SetParameter("coins_to_powerups", coinsToPowerups);
                    at.SetParameter("coins_total", User.Coins);
                    Analytics.TrackEvent(at);

                    TotalCoinsStorage.AddCoinsTotal(StorageModule.Storages.Coins.CoinsEvents.DailyBonus,
                        config.Coins);
                    break;
                }
            }
        }

        public virtual void Apply(RewardConfig config, string placement)
        {
            PlayerVO player = GameStorage.Instance.Player;
            switch (config)
            {
                case DailyBonusConfig _:
                {
                    player.DailyBonusCount -= 1;

                    User.Coins += config.Coins;
                    var coinsToPowerups = User.Coins;
                    User.Coins -= config.Chips;

                    User.FoundHelpers.ChangeCount(HelperObjectType.FindHelper, config.FindHelperCount);
                    User.RemoveHelpers.ChangeCount(HelperObjectType.RemoveHelper, config.RemoveHelperCount);

                    Analytics.TrackSimpleEvent("daily_bonus", "daily_bonus");

                    var at = AnalyticEvents.GetParametrizedEvent("daily_bonus");
                    at.SetParameter("daily_bonus_count", player.DailyBonusCount);
                    at.SetParameter("daily_bonus_game_total_count", player.GameTotalCount);
                    at.SetParameter("daily_bonus_last_game_total_count", player.LastGameTotalCount);
                    at.SetParameter("daily_bonus_get_type", 0);
                    at.SetParameter("coins_source", "start_sound");
                    at.SetParameter("coins_destination", "powerups");
                    at.SetParameter("coins_placement", placement);
                    at.SetParameter("coins_to_powerups", coinsToPowerups);
                    at.SetParameter("coins_total", User.Coins);
                    Analytics.TrackEvent(at);

                    TotalCoinsStorage.AddCoinsTotal(StorageModule.Storages.Coins.CoinsEvents.DailyBonus,
                        config.Coins);
                    break;
                }
            }
        }
    }
}
