using System;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using UniRx;
using UnityEngine;
using Zenject;
using Random = UnityEngine.Random;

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

        private Action RewardWatchedCallback;
        private Action RewardClosedCallback;
        private Action NoInternetCallback;

        [Inject]
        private RaldetraAdsSimulationConfig m_simulationConfig;

        private bool m_isRewardShowing = false;

        public void TryShowRewardedVideo(Action onClosed, Action onFinished, Action onFinishedSuccess,
            Action<string> onError, string placement)
        {
            Observable.Timer(TimeSpan.FromSeconds(m_simulationConfig.PresentDelay))
                .Subscribe(_ =>
                {
                    InvokeSimulation(() =>
                    {
                        if (GetRewardAvailability())
                        {
                            m_isRewardShowing = true;

                            onFinishedSuccess?.Invoke();

                            Observable.Timer(TimeSpan.FromSeconds(m_simulationConfig.RemainShowing))
                                .Subscribe(x => { onClosed?.Invoke(); });
                        }
                        else
                        {
                            onError?.Invoke("No reward");
                        }
                    });
                });
        }

        public bool ShowInterstitial(string placement = null)
        {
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
            var callback = GetRewardAvailability() ? RewardWatchedCallback : NoInternetCallback;
            RewardWatchedCallback = null;
            RewardClosedCallback = null;
            NoInternetCallback = null;
            return callback;
        }

        private bool GetRewardAvailability()
        {
            return true;
        }

        private void InvokeSimulation(Action callback)
        {
            Observable.Timer(TimeSpan.FromMilliseconds(m_simulationConfig.ResponseDelay))
                .Subscribe(x => { callback?.Invoke(); });
        }

        public bool IsBannerLoaded => false;
    }
}
