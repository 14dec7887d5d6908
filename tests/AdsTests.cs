/*
 * Checks the game's rewarded-video path through the IAds resolved from the project container. With
 * the ads simulator bound, the proxy follows the reward case set on its Resources config. Without
 * it, the booted shop pays for a watched video but not for one asked for while the next video
 * loads. Each test records callbacks and events as words in m_calls and compares the joined
 * string.
 */
using System.Collections.Generic;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.Proxies;
using Modules.Core.Scripts;
using Raldetra.Core.Ads;
using UnityEngine;
using Xunit;
using Zenject;
using static Modules.Core.Scripts.RaldetraAdsSimulationConfig;

namespace Tests
{
    public class AdsTests
    {
        private readonly List<string> m_calls = new List<string>();

        /// <summary>
        /// Each callback writes its own word, with the error text after "error", so the joined
        /// m_calls shows which callbacks ran and in what order; the last argument is the placement.
        /// </summary>
        private void ShowRewarded(IAds ads) => ads.TryShowRewardedVideo(() => m_calls.Add("closed"), () => m_calls.Add("finished"),
            () => m_calls.Add("success"), error => m_calls.Add("error " + error), "shop");

        [Theory]
        [InlineData(AdsRewardCase.RewardWatched, "started success finished closed")]
        [InlineData(AdsRewardCase.CloseReward, "started canceled finished closed")]
        [InlineData(AdsRewardCase.NoInternet, "error No reward closed")]
        public void TheBoundSimulatorFollowsItsConfiguredCase(AdsRewardCase rewardCase, string expected)
        {
            using var game = new TestGame();
            game.UseAdsSimulator();
            game.Boot();
            var ads = ProjectContext.Instance.Container.Resolve<IAds>();
            Assert.IsType<RaldetraAdsProxy>(ads);
            // The case is set after Boot but before the show, so the expected strings rely on the
            // simulator reading it when a video is asked for; with NoInternet no start event
            // comes, only the error and the close.
            Resources.Load<RaldetraAdsSimulationConfig>("RaldetraAdsSimulationConfig").RewardCase = rewardCase;
            ads.EventRewardedVideoAdStarted += () => m_calls.Add("started");
            ads.EventRewardedVideoAdCanceled += () => m_calls.Add("canceled");

            ShowRewarded(ads);
            game.Run(3f);

            Assert.Equal(expected, string.Join(" ", m_calls));
        }

        [Fact]
        public void ARewardedVideoAskedForWhileTheShopsShowsIsRefusedAndTheShopsIsPaid()
        {
            using var game = new TestGame();
            game.Boot();
            var user = ProjectContext.Instance.Container.Resolve<User>();
            var ads = ProjectContext.Instance.Container.Resolve<IAds>();
            game.Click("Shop/Button");
            Assert.True(game.RunUntil(() => ads.IsRewardedVideoAvailable));
            // Coins are counted from here: one paid video gives before + 100, the refused one
            // leaves that, and the shop's next video gives before + 200.
            var before = user.CoinsCount;

            game.Click("AdBtn");
            game.Run(1f);
            game.Click("ShowRewardedVideo");
            Assert.True(game.RunUntil(() => game.Logged("[MAX] rewarded 'fake-android-rewarded' closed")));
            Assert.Equal(before + 100, user.CoinsCount);

            // Asked for while the next video loads, a video ends at once unpaid; the shop's next one shows and pays.
            game.Click("ShowRewardedVideo");
            Assert.True(game.RunUntil(() => ads.IsRewardedVideoAvailable));
            Assert.Equal(before + 100, user.CoinsCount);
            game.Click("AdBtn");
            Assert.True(game.RunUntil(() => user.CoinsCount == before + 200));
        }
    }
}
