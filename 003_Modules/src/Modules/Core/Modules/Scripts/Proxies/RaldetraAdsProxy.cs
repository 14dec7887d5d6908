using System;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using UnityEngine;
using Zenject;

namespace Modules.Core.Modules.Scripts.Proxies
{
    public class RaldetraAdsProxy : IAds
    {
        public enum CantShowReason
        {
            None = 0,
			UnderShowing = 1,
            NotAvailable = 2,
			Timer = 3
        }
        
        public event Action<bool> EventRewardedVideoAvailabilityChanged { add => Ads.EventRewardedVideoAvailabilityChanged += value; remove => Ads.EventRewardedVideoAvailabilityChanged -= value; }
        public event Action EventRewardedVideoAdShowFailed { add => Ads.EventRewardedVideoAdShowFailed += value; remove => Ads.EventRewardedVideoAdShowFailed -= value; }
        public event Action EventRewardedVideoAdStarted { add => Ads.EventRewardedVideoAdStarted += value; remove => Ads.EventRewardedVideoAdStarted -= value; }
        public event Action EventRewardedVideoAdRewarded { add => Ads.EventRewardedVideoAdRewarded += value; remove => Ads.EventRewardedVideoAdRewarded -= value; }
        public event Action EventRewardedVideoAdClicked { add => Ads.EventRewardedVideoAdClicked += value; remove => Ads.EventRewardedVideoAdClicked -= value; }
        public event Action EventRewardedVideoAdRequested { add => Ads.EventRewardedVideoAdRequested += value; remove => Ads.EventRewardedVideoAdRequested -= value; }
        public event Action EventRewardedVideoAdCanceled { add => Ads.EventRewardedVideoAdCanceled += value; remove => Ads.EventRewardedVideoAdCanceled -= value; }
        public event Action EventRewardedVideoAdClosed { add => Ads.EventRewardedVideoAdClosed += value; remove => Ads.EventRewardedVideoAdClosed -= value; }
        public event Action EventInterstitialAdRequested { add => Ads.EventInterstitialAdRequested += value; remove => Ads.EventInterstitialAdRequested -= value; }
        public event Action EventInterstitialAdClicked { add => Ads.EventInterstitialAdClicked += value; remove => Ads.EventInterstitialAdClicked -= value; }
        public event Action EventInterstitialAdClosed { add => Ads.EventInterstitialAdClosed += value; remove => Ads.EventInterstitialAdClosed -= value; }
        public event Action EventInterstitialAdShowFailed { add => Ads.EventInterstitialAdShowFailed += value; remove => Ads.EventInterstitialAdShowFailed -= value; }
        public event Action EventBannerAdClicked { add => Ads.EventBannerAdClicked += value; remove => Ads.EventBannerAdClicked -= value; }
        public event Action EventBannerAdLoaded { add => Ads.EventBannerAdLoaded += value; remove => Ads.EventBannerAdLoaded -= value; }

        public bool IsSkipRewardedVideo { get => Ads.IsSkipRewardedVideo; set => Ads.IsSkipRewardedVideo = value; }
        public bool IsRewardedVideoAvailable => Ads.IsRewardedVideoAvailable;
        public bool IsSkipInterstitial { get => Ads.IsSkipInterstitial; set => Ads.IsSkipInterstitial = value; }
        public bool IsInterstitialAvailable => Ads.IsInterstitialAvailable;

        private bool IsUnderShowing { get; set; }
        private float LastShowingTime { get; set; }
        private IAds Ads { get; set; }
        
        [Inject] private UIManager UiManager { get; }
        [Inject] private IAnalytics Analytics { get; }

        public RaldetraAdsProxy(IAds ads)
        {
            Ads = ads;
        }

        public void TryShowRewardedVideo(
            Action onClosed, 
            Action onFinished, 
            Action onFinishedSuccess, 
            Action<string> onError, 
            string placement
        )
        {
            var cantShow = GetCantShow();
            if (cantShow == CantShowReason.UnderShowing)
            {   
                onClosed?.Invoke();
                return;
            }
            
            IsUnderShowing = true;
            
            void OnCloseOnce()
            {
                IsUnderShowing = false;
                onClosed?.Invoke();
                LastShowingTime = Time.realtimeSinceStartup;
            }

            Ads.TryShowRewardedVideo(
                OnCloseOnce, 
                onFinished, 
                () =>
                {
                    onFinishedSuccess?.Invoke();
                }, 
                code =>
                {
                    onError?.Invoke(code);
                    OnCloseOnce();
                }, 
                placement
            );
        }

        public bool ShowInterstitial(string placement = null)
        {
            return Ads.ShowInterstitial(placement);
        }

        public void DisplayBanner()
        {
            Ads.DisplayBanner();
        }

        public void HideBanner()
        {
            Ads.HideBanner();
        }

        public void ClearInterstitialTimer()
        {
            Ads.ClearInterstitialTimer();
        }

        public void StopInterstitialCooldown()
        {
            Ads.StopInterstitialCooldown();
        }

        public void OnShareAdsDataValueSet(AnalyticsStatus status)
        {
            Ads.OnShareAdsDataValueSet(status);
        }

        private CantShowReason GetCantShow()
        {
            if (IsUnderShowing)
            {
                return CantShowReason.UnderShowing;
            }
            
            if (!IsRewardedVideoAvailable)
            {
                return CantShowReason.NotAvailable;
            }
            
            return CantShowReason.None;
        }

        public bool IsBannerLoaded => Ads.IsBannerLoaded;
    }
}
