/*
 * Simulates the ad interface without a real ad network. Each request raises its "requested" event,
 * then schedules its outcome through a zero-delay UniRx timer instead of running it inline. The
 * injected config's reward case decides the rewarded-video outcome: NoInternet makes the video
 * unavailable and reports an error, CloseReward plays it but reports a cancel, and any other case
 * reports a reward. Banner and cooldown members do nothing.
 */
using System;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using UniRx;
using Zenject;

namespace Modules.Core.Scripts
{
    public class RaldetraAdsSimulator : IAds
    {
        public event Action<bool> EventRewardedVideoAvailabilityChanged;
        public event Action EventRewardedVideoAdRequested;
        public event Action EventRewardedVideoAdShowFailed;
        public event Action EventRewardedVideoAdStarted;
        public event Action EventRewardedVideoAdRewarded;
        public event Action EventRewardedVideoAdClicked;
        public event Action EventRewardedVideoAdCanceled;
        public event Action EventRewardedVideoAdClosed;
        public event Action EventInterstitialAdRequested;
        public event Action EventInterstitialAdClicked;
        public event Action EventInterstitialAdClosed;
        public event Action EventInterstitialAdShowFailed;
        public event Action EventBannerAdClicked;
        public event Action EventBannerAdLoaded;
        public bool IsSkipRewardedVideo { get; set; }
        public bool IsRewardedVideoAvailable => GetRewardAvailability();
        public bool IsSkipInterstitial { get; set; }
        public bool IsInterstitialAvailable => true;

        /// <summary>
        /// These are set by TryShowRewardedVideo and taken by GetCallback, which clears them. A
        /// second request before the first resolves replaces them.
        /// </summary>
        private Action RewardWatchedCallback;
        private Action RewardClosedCallback;
        private Action NoInternetCallback;

        [Inject]
        private RaldetraAdsSimulationConfig m_simulationConfig;

        private bool m_isRewardShowing = false;

        public void TryShowRewardedVideo(Action onClosed, Action onFinished, Action onFinishedSuccess,
            Action<string> onError, string placement)
        {
            RewardWatchedCallback = () =>
            {
                onFinishedSuccess?.Invoke();
                EventRewardedVideoAdRewarded?.Invoke();
            };
            RewardClosedCallback = () => EventRewardedVideoAdCanceled?.Invoke();
            NoInternetCallback = () =>
            {
                onError?.Invoke("No reward");
                EventRewardedVideoAdShowFailed?.Invoke();
            };
            EventRewardedVideoAdRequested?.Invoke();

            // When unavailable, the reward case must be NoInternet, so GetCallback returns the
            // error callback and onError receives "No reward". Neither onFinished nor onClosed is
            // called in that case.
            InvokeSimulation(() =>
            {
                if (GetRewardAvailability())
                {
                    m_isRewardShowing = true;
                    EventRewardedVideoAdStarted?.Invoke();

                    // The playing flag stays true for DelayToEndAds seconds, and then the outcome
                    // is reported.
                    Observable.Timer(TimeSpan.FromSeconds(m_simulationConfig.DelayToEndAds))
                        .Subscribe(x =>
                        {
                            m_isRewardShowing = false;
                            // The outcome callback runs before the generic ones. With CloseReward,
                            // onFinishedSuccess is skipped, but onFinished and onClosed still run.
                            GetCallback()?.Invoke();
                            onFinished?.Invoke();
                            onClosed?.Invoke();
                            EventRewardedVideoAdClosed?.Invoke();
                        });
                }
                else
                {
                    GetCallback()?.Invoke();
                }
            });
        }

        public bool ShowInterstitial(string placement = null)
        {
            EventInterstitialAdRequested?.Invoke();
            // The interstitial is reported as closed right after being requested, and the method
            // always returns true.
            InvokeSimulation(() => EventInterstitialAdClosed?.Invoke());
            return true;
        }

        public void DisplayBanner()
        { }

        public void HideBanner()
        { }

        public void ClearInterstitialTimer()
        { }

        public void StopInterstitialCooldown()
        { }

        public void OnShareAdsDataValueSet(AnalyticsStatus status)
        { }

        private Action GetCallback()
        {
            // CloseReward gives the cancel callback. Otherwise, NoInternet gives the error
            // callback and any other case gives the reward callback.
            var callback = m_simulationConfig.RewardCase == RaldetraAdsSimulationConfig.AdsRewardCase.CloseReward
                ? RewardClosedCallback
                : GetRewardAvailability() ? RewardWatchedCallback : NoInternetCallback;
            // Clearing the fields means a stored callback fires at most once.
            RewardWatchedCallback = null;
            RewardClosedCallback = null;
            NoInternetCallback = null;
            return callback;
        }

        private bool GetRewardAvailability()
        {
            // The config is read on every call, so a change to the reward case takes effect on the
            // next check.
            return m_simulationConfig.RewardCase != RaldetraAdsSimulationConfig.AdsRewardCase.NoInternet;
        }

        private void InvokeSimulation(Action callback)
        {
            Observable.Timer(TimeSpan.Zero)
                .Subscribe(x => { callback?.Invoke(); });
        }

        public bool IsBannerLoaded => false;
    }
}
