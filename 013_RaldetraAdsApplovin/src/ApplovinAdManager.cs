using System;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Raldetra.Core;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Raldetra.Modules.Core.Scripts.Factories;
using Raldetra.Modules.Core.Scripts.Services;
using JetBrains.Annotations;
using UniRx;
using UnityEngine;
using Zenject;

namespace Raldetra.Ads.Applovin
{
    [UsedImplicitly]
    public partial class ApplovinAdManager : AbstractAdManager
    {
        [Inject] SignalBus m_signalBus;
        [Inject] private IpApiService m_ipApiService;
        [Inject] private DiContainer Container { get; }

        private string RewardedAdUnitId => ApplovinModuleData.Instance.ApplovinSettings.RewardedVideoAdUnitId;
        private string InterstitialAdUnitId =>  ApplovinModuleData.Instance.ApplovinSettings.InterstitialAdUnitId;
        private string BannerAdUnitId => ApplovinModuleData.Instance.ApplovinSettings.BannerAdUnitId;

        private uint m_rewardedAdRetryAttempt;
        private uint m_interstitialRetryAttempt;
        private int m_delayMiliseconds = 10000;

        private IDisposable m_reloadRewardedAd;
        private IDisposable m_reloadInterstitial;

        public override void HideBanner()
        {
            if (!MaxSdk.IsInitialized() || !ApplovinModuleData.Instance.ApplovinSettings.IsBannerAdEnabled)
                return;
            
            MaxSdk.HideBanner(BannerAdUnitId);
        }

        public override void OnShareAdsDataValueSet(AnalyticsStatus status)
        {
            if (MaxSdk.IsInitialized())
            {
                if (status == AnalyticsStatus.Data)
                {
                    MaxSdk.SetHasUserConsent(true);
                    MaxSdk.SetDoNotSell(false);
                }
                else if (status == AnalyticsStatus.None)
                {
                    MaxSdk.SetHasUserConsent(false);
                    MaxSdk.SetDoNotSell(true);
                }
            }
        }

        protected override void ShowRewardedVideo()
        {
            if (IsRewardedVideoReady())
                MaxSdk.ShowRewardedAd(RewardedAdUnitId);
        }
        
        protected override void ShowInterstitial()
        {
            if (IsInterstitialReady())
                MaxSdk.ShowInterstitial(InterstitialAdUnitId);
        }
        
        protected override void ShowBanner()
        {
            if (MaxSdk.IsInitialized() && ApplovinModuleData.Instance.ApplovinSettings.IsBannerAdEnabled)
                MaxSdk.ShowBanner(BannerAdUnitId);
        }
        
        protected override async void LoadInterstitial()
        {
            if (!await CheckInternetConnection())
                return;
            
            MaxSdk.LoadInterstitial(InterstitialAdUnitId);
        }

        protected override async void LoadBanner()
        {
            if (!await CheckInternetConnection())
                return;
            
            MaxSdk.CreateBanner(BannerAdUnitId, MaxSdkBase.BannerPosition.BottomCenter);
            MaxSdk.SetBannerBackgroundColor(BannerAdUnitId, Color.black);
        }

        protected override bool IsRewardedVideoReady()
        {
            if (MaxSdk.IsInitialized())
                return MaxSdk.IsRewardedAdReady(RewardedAdUnitId);

            Debug.LogError("Ads not initialized");
            return false;
        }

        protected override bool IsInterstitialReady()
        {
            if (MaxSdk.IsInitialized())
                return MaxSdk.IsInterstitialReady(InterstitialAdUnitId);

            Debug.LogError("Ads not initialized");
            return false;
        }

        protected override void OnInitialize()
        {
        #if UNITY_EDITOR
            if(IsInitialized)
                return;
        #endif

            MaxSdk.SetSdkKey(ApplovinModuleData.Instance.ApplovinSettings.SdkKey);
            MaxSdk.InitializeSdk();
            MaxSdk.SetDebugEnabled(true);
            MaxSdk.SetVerboseLogging(true);
            
            InitDebug();
            
            // Subscribe to initialization callback
            MaxSdkCallbacks.OnSdkInitializedEvent += OnSdkInitialized;

            MaxSdkCallbacks.Rewarded.OnAdLoadedEvent += OnRewardedAdLoaded;
            MaxSdkCallbacks.Rewarded.OnAdLoadFailedEvent += OnRewardAdFailedLoad;
            MaxSdkCallbacks.Rewarded.OnAdDisplayedEvent += OnRewardedAdDisplayed;
            MaxSdkCallbacks.Rewarded.OnAdClickedEvent += OnRewardedAdClicked;
            MaxSdkCallbacks.Rewarded.OnAdHiddenEvent += OnRewardedAdHidden;
            MaxSdkCallbacks.Rewarded.OnAdDisplayFailedEvent += OnRewardedAdFailedToDisplay;
            MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent += OnRewardedAdReceivedReward;
            MaxSdkCallbacks.Rewarded.OnAdRevenuePaidEvent += OnAdRevenuePaidEvent;

            MaxSdkCallbacks.Interstitial.OnAdLoadedEvent += OnInterstitialAdLoaded;
            MaxSdkCallbacks.Interstitial.OnAdLoadFailedEvent += OnInterstitialAdLoadFailed;
            MaxSdkCallbacks.Interstitial.OnAdDisplayFailedEvent += OnInterstitialAdFailedToDisplay;
            MaxSdkCallbacks.Interstitial.OnAdClickedEvent += OnInterstitialClicked;
            MaxSdkCallbacks.Interstitial.OnAdHiddenEvent += OnInterstitialHidden;
            MaxSdkCallbacks.Interstitial.OnAdRevenuePaidEvent += OnAdRevenuePaidEvent;

            MaxSdkCallbacks.Banner.OnAdLoadedEvent += OnBannerAdLoaded;
            MaxSdkCallbacks.Banner.OnAdLoadFailedEvent += OnBannerAdLoadFailed;
            MaxSdkCallbacks.Banner.OnAdClickedEvent += OnBannerAdClicked;
            MaxSdkCallbacks.Banner.OnAdRevenuePaidEvent += OnAdRevenuePaidEvent;
        }

        internal void InitializeSdk()
        {
        }

        [System.Diagnostics.Conditional("DEBUG")]
        protected virtual void InitDebug()
        {
            m_signalBus = Container.Resolve<SignalBus>();
        }
        
        private void OnSdkInitialized(MaxSdkBase.SdkConfiguration configuration)
        {
            // AppLovin SDK is initialized, configure and start loading ads.
            IsInitialized = true;
            LoadInterstitial();
            LoadRewardVideo();
            if(ApplovinModuleData.Instance.ApplovinSettings.IsBannerAdEnabled)
                LoadBanner();
        }
        
        private void LoadRewardVideo()
        {
            MaxSdk.LoadRewardedAd(RewardedAdUnitId);
        }
        
        
        
        #region RewardedAd callbacks
        
        private void OnRewardedAdClicked(string adUnit, MaxSdkBase.AdInfo adInfo) { }
        private void OnRewardedAdDisplayed(string adUnit, MaxSdkBase.AdInfo adInfo) { }
        private void OnRewardedAdHidden(string adUnit, MaxSdkBase.AdInfo adInfo)
        {
            IsRewardedVideoSucceed = false;
        }

        private void OnRewardedAdReceivedReward(string adUnit, MaxSdkBase.Reward reward, MaxSdkBase.AdInfo adInfo)
        {
            IsRewardedVideoSucceed = true;
        }

        private void OnRewardedAdFailedToDisplay(string adUnit, MaxSdkBase.ErrorInfo errorCode, MaxSdkBase.AdInfo adInfo)
        {
            IsRewardedVideoSucceed = false;
        }
        
        private async void OnRewardAdFailedLoad(string adUnitId, MaxSdkBase.ErrorInfo errorCode)
        {
            m_rewardedAdRetryAttempt++;
            double retryDelay = Math.Pow(2, Math.Min(6, m_rewardedAdRetryAttempt));

            m_reloadRewardedAd?.Dispose();
            m_reloadRewardedAd = Observable.Timer(TimeSpan.FromSeconds(retryDelay)).Subscribe(l => LoadRewardVideo()).AddTo(this);
        }
        
        private void OnRewardedAdLoaded(string adUnit, MaxSdkBase.AdInfo adInfo)
        {
            m_rewardedAdRetryAttempt = 0;
        }

        #endregion
        
        #region Interstitial callbacks

        private void OnInterstitialAdLoaded(string adUnit, MaxSdkBase.AdInfo adInfo)
        {
            m_interstitialRetryAttempt = 0;
        }

        private void OnInterstitialAdLoadFailed(string adUnit, MaxSdkBase.ErrorInfo errorCode)
        {
            m_interstitialRetryAttempt++;
            double retryDelay = Math.Pow(2, Math.Min(6, m_interstitialRetryAttempt));
            
            m_reloadInterstitial?.Dispose();
            m_reloadInterstitial = Observable.Timer(TimeSpan.FromSeconds(retryDelay)).Subscribe(l => LoadInterstitial()).AddTo(this);
            m_reloadInterstitial.AddTo(this);
        }
        private void OnInterstitialAdFailedToDisplay(string adUnit, MaxSdkBase.ErrorInfo errorCode, MaxSdkBase.AdInfo adInfo) { }
        private void OnInterstitialClicked(string adUnit, MaxSdkBase.AdInfo adInfo) { }

        private void OnInterstitialHidden(string adUnit, MaxSdkBase.AdInfo adInfo) { }
        #endregion

        #region Banner

        private void OnBannerAdLoaded(string adUnit, MaxSdkBase.AdInfo adInfo) { }

        private void OnBannerAdLoadFailed(string adUnit, MaxSdkBase.ErrorInfo code) { }
        
        private void OnBannerAdClicked(string adUnit, MaxSdkBase.AdInfo adInfo) { }

        #endregion

        private async Task<bool> CheckInternetConnection()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        private void OnAdRevenuePaidEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AdvertiseEvent advertiseEvent = new AdvertiseEvent
            {
                adType = adInfo.AdFormat,
                adFormat = adInfo.AdFormat,
                adSource = adInfo.DspName,
                networkName = adInfo.NetworkName,
                adPlacement = ""
            };
            
            m_signalBus?.Fire(advertiseEvent);
        }
    }
}
