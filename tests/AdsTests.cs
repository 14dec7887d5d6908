using System.Collections.Generic;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.Proxies;
using Modules.Core.Scripts;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using UnityEngine;
using Xunit;
using Zenject;
using static Modules.Core.Scripts.RaldetraAdsSimulationConfig;

namespace Tests
{
    public class AdsTests
    {
        private readonly List<string> m_calls = new List<string>();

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
            game.Click("Shop/Button");
            Assert.True(game.RunUntil(() => ProjectContext.Instance.Container.Resolve<IAds>().IsRewardedVideoAvailable));
            var before = user.CoinsCount;

            game.Click("AdBtn");
            game.Run(1f);
            game.Click("ShowRewardedVideo");
            Assert.True(game.RunUntil(() => game.Logged("[MAX] rewarded 'fake-android-rewarded' closed")));
            Assert.Equal(before + 100, user.CoinsCount);
        }

        private class TestAdConfig : AbstractAdConfig { }

        // An SDK whose answers the test gives: it records what the manager asks of it.
        private class ScriptedAdManager : AbstractAdManager
        {
            public readonly List<string> Asked = new List<string>();
            public bool RewardedReady = true;
            public bool InterstitialReady = true;

            protected override void ShowRewardedVideo()
            {
                base.ShowRewardedVideo();
                Asked.Add("show rewarded " + m_placement);
            }

            protected override void ShowInterstitial()
            {
                base.ShowInterstitial();
                Asked.Add("show interstitial");
            }

            public void Rewarded() => RewardedVideoAdRewardedEvent();
            public void Closed() => RewardedVideoAdClosedEvent();
            public void InterstitialClosed() => InterstitialAdClosedEvent();
            public void InterstitialLoadFailed() => InterstitialAdLoadFailedEvent();
            protected override void ShowBanner() => Asked.Add("banner");
            public override void HideBanner() { }
            protected override void LoadInterstitial() => Asked.Add("load interstitial");
            protected override void LoadBanner() { }
            protected override bool IsRewardedVideoReady() => RewardedReady;
            protected override bool IsInterstitialReady() => InterstitialReady;
            protected override void OnInitialize() { }
        }

        private static ScriptedAdManager NewManager(TestGame game)
        {
            game.Boot();
            var config = ScriptableObject.CreateInstance<TestAdConfig>();
            JsonUtility.FromJsonOverwrite("{\"m_interstitialTimeout\":30,\"m_interstitialReloadTimeoutSec\":2,\"m_interstitialReloadMaxAttempts\":3}", config);
            var container = ProjectContext.Instance.Container.CreateSubContainer();
            container.Bind<AbstractAdConfig>().FromInstance(config);
            container.Bind<ScriptedAdManager>().AsSingle();
            return container.Resolve<ScriptedAdManager>();
        }

        [Fact]
        public void ARewardedVideoPaysOnlyAfterTheSdkRewards()
        {
            using var game = new TestGame();
            var manager = NewManager(game);
            manager.EventRewardedVideoAdCanceled += () => m_calls.Add("canceled");

            ShowRewarded(manager);
            Assert.Equal("show rewarded shop", Assert.Single(manager.Asked));
            manager.Rewarded();
            manager.Closed();
            manager.Closed();
            Assert.Equal("success closed finished", string.Join(" ", m_calls));

            m_calls.Clear();
            ShowRewarded(manager);
            manager.Closed();
            Assert.Equal("closed finished canceled", string.Join(" ", m_calls));
        }

        [Fact]
        public void NoAdToShowIsReportedToAnalytics()
        {
            using var game = new TestGame();
            var manager = NewManager(game);
            manager.RewardedReady = manager.InterstitialReady = false;
            Assert.True(game.RunUntil(() => Facebook.Unity.FB.IsInitialized));

            ShowRewarded(manager);

            Assert.Empty(manager.Asked);
            Assert.True(game.Logged("rewarded_show_failed {[error_code, empty_api_usage], [placement, ]}"));
        }

        [Fact]
        public void AnInterstitialWaitsOutItsCooldownUnlessTheTimerIsCleared()
        {
            using var game = new TestGame();
            var manager = NewManager(game);

            manager.ShowInterstitial("level");
            manager.InterstitialClosed();
            manager.ShowInterstitial("level");
            game.Run(29f);
            manager.ShowInterstitial("level");
            Assert.Equal(new[] { "show interstitial" }, manager.Asked);

            game.Run(1.1f);
            manager.ShowInterstitial("level");
            Assert.Equal(new[] { "show interstitial", "load interstitial", "show interstitial" }, manager.Asked);

            manager.InterstitialClosed();
            manager.ClearInterstitialTimer();
            manager.ShowInterstitial("level");
            Assert.Equal("show interstitial", manager.Asked[3]);
        }

        [Fact]
        public void AFailedInterstitialLoadIsRetriedUpToTheConfiguredAttempts()
        {
            using var game = new TestGame();
            var manager = NewManager(game);

            for (int attempt = 0; attempt < 4; attempt++)
            {
                manager.InterstitialLoadFailed();
                game.Run(2.1f);
            }

            Assert.Equal(2, manager.Asked.FindAll(a => a == "load interstitial").Count);
        }

        [Fact]
        public void TheKeyIsThatOfTheRunningPlatform()
        {
            var key = new CrossPlatformKey("android-key", "ios-key");
            Application.platform = RuntimePlatform.IPhonePlayer;
            Assert.Equal("ios-key", key.GetKey());
            Application.platform = RuntimePlatform.Android;
            Assert.Equal("android-key", key.GetKey());
        }
    }
}
