// Ads through AppLovin MAX (013) in the booted game: the manager is behind the game's IAds (the ads proxy), the
// MAX stand-in loads, shows, rewards and closes its ads on the player loop; and the manager's rules.
using System.Collections.Generic;
using System.Linq;
using Modules.Core.Modules.Scripts.Proxies;
using Raldetra.Ads.Applovin;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    public class ApplovinTests
    {
        private readonly List<string> m_calls = new List<string>();

        /// <summary>
        /// Boots and adds the started and canceled events to m_calls, so each test's string mixes
        /// these events with the callbacks that ShowRewarded records.
        /// </summary>
        private IAds BootAds(TestGame game)
        {
            game.Boot();
            var ads = ProjectContext.Instance.Container.Resolve<IAds>();
            ads.EventRewardedVideoAdStarted += () => m_calls.Add("started");
            ads.EventRewardedVideoAdCanceled += () => m_calls.Add("canceled");
            return ads;
        }

        /// <summary>
        /// The callbacks, in the order closed, finished, success and error, each record their own
        /// word; the placement is "result".
        /// </summary>
        private void ShowRewarded(IAds ads) => ads.TryShowRewardedVideo(() => m_calls.Add("closed"), () => m_calls.Add("finished"),
            () => m_calls.Add("success"), error => m_calls.Add("error " + error), "result");

        [Fact]
        public void TheManagerInitialisesTheSdkCompletesItsWaiterAndRegistersItsDebugOptions()
        {
            using var game = new TestGame();
            var ads = BootAds(game);
            Assert.IsType<RaldetraAdsProxy>(ads);

            // The waiter completes on the player loop, so frames run until its log line appears,
            // and only then are the SDK and the manager checked as initialised.
            Assert.True(game.RunUntil(() => game.Logged("ApplovinWaiter complete: True")));
            Assert.True(MaxSdk.IsInitialized() && ProjectContext.Instance.Container.Resolve<ApplovinAdManager>().IsInitialized);
            Assert.True(game.Logged("[MAX] sdk key 'fake-max-sdk-key'"));
            Assert.Contains(SRDebugger.Internal.Service.Options.Options, o => o.Container is ApplovinAdManager.DebugApplovin);

            Assert.True(game.RunUntil(() => ads.IsRewardedVideoAvailable && ads.IsInterstitialAvailable && ads.IsBannerLoaded));
            // Turning ad-data sharing off reaches MAX as no user consent and do-not-sell, each
            // checked by its log line.
            ads.OnShareAdsDataValueSet(AnalyticsStatus.Disabled);
            Assert.True(game.Logged("[MAX] user consent False") && game.Logged("[MAX] do not sell True"));
        }

        [Fact]
        public void ARewardedVideoPaysOnlyAfterTheRewardAndReportsItsRevenue()
        {
            using var game = new TestGame();
            var ads = BootAds(game);
            var revenue = new List<AdvertiseEvent>();
            // Subscribe throws for an undeclared signal, so this also needs AdvertiseEvent
            // declared on the project context's bus.
            ProjectContext.Instance.Container.Resolve<SignalBus>().Subscribe<AdvertiseEvent>(revenue.Add);
            Assert.True(game.RunUntil(() => ads.IsRewardedVideoAvailable));

            ShowRewarded(ads);
            // Two seconds in, only the start has come; by 3.5 s the reward is paid before the
            // close, and finished follows the close.
            game.Run(2f);
            Assert.Equal("started", string.Join(" ", m_calls));
            game.Run(1.5f);

            Assert.Equal("started success closed finished", string.Join(" ", m_calls));
            Assert.Equal("AppLovin", Assert.Single(revenue).networkName);
            // The next rewarded video is loaded again after the show.
            Assert.True(game.RunUntil(() => ads.IsRewardedVideoAvailable));
        }

        [Fact]
        public void ARewardedVideoClosedEarlyGivesNoReward()
        {
            using var game = new TestGame();
            var ads = BootAds(game);
            Assert.True(game.RunUntil(() => ads.IsRewardedVideoAvailable));

            ShowRewarded(ads);
            game.Run(1f);
            // Closing one second in, before the reward, yields the closed and finished callbacks
            // and then the canceled event, with no success.
            Assert.True(Start.Commands.Click("CloseAd"));
            game.Run(3f);

            Assert.Equal("started closed finished canceled", string.Join(" ", m_calls));
        }

        // A rewarded video that fails to load is loaded again after a growing delay; asked for while no ad of
        // either kind is loaded, it is reported to analytics as no ad and pays, each callback once.
        [Fact]
        public void AFailedLoadIsRetriedWithAGrowingDelayAndAnAskMeanwhileIsReported()
        {
            using var game = new TestGame();
            var config = System.IO.File.ReadAllText(System.IO.Path.Combine(AssetDatabase.Root, "ApplovinAdConfig.json"));
            // Blanking both ad unit ids makes every rewarded and interstitial load fail, so no ad
            // of either kind ever becomes available.
            game.SetAsset("ApplovinAdConfig", config.Replace("fake-android-rewarded", "").Replace("fake-android-interstitial", ""));
            var ads = BootAds(game);

            game.Run(10f);

            // Loads at about 0 s, then 2 s and 4 s after each failure (at 1 s and 4 s): 0, 3 and 8 s.
            Assert.Equal(3, game.Log.Count(line => line == "[MAX] loading rewarded ''"));
            Assert.True(game.Logged("[MAX] rewarded '' failed to load"));
            ShowRewarded(ads);
            // The show is refused without an ad and reported with the empty_api_usage error code.
            Assert.True(game.Logged("rewarded_show_failed {[error_code, empty_api_usage], [placement, ]"));
            // No started event comes, and the success, closed and finished callbacks each run
            // once.
            Assert.Equal("success closed finished", string.Join(" ", m_calls));
        }

        [Fact]
        public void AnInterstitialWaitsOutItsCooldown()
        {
            using var game = new TestGame();
            var ads = BootAds(game);
            // Counts the show lines that MAX logs for this interstitial unit.
            int Shown() => game.Log.Count(line => line == "[MAX] interstitial 'fake-android-interstitial' shows");
            var closed = 0;
            ads.EventInterstitialAdClosed += () => closed++;
            Assert.True(game.RunUntil(() => ads.IsInterstitialAvailable));

            Assert.True(ads.ShowInterstitial("level"));
            game.Run(3.5f);
            Assert.Equal(1, closed);
            // Just after the close, the cooldown refuses a second show.
            Assert.False(ads.ShowInterstitial("level"));
            game.Run(20f);
            ads.ShowInterstitial("level");
            // 23.5 s after the first show the call still shows nothing; by 35.5 s a second one
            // shows, so the cooldown ends between the two.
            Assert.Equal(1, Shown());

            game.Run(12f);
            ads.ShowInterstitial("level");
            Assert.Equal(2, Shown());
        }
    }
}
