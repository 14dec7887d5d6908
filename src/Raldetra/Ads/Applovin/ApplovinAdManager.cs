using System;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Raldetra.Core;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Raldetra.Modules.Core.Scripts.Services;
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

        private ApplovinAdConfig ApplovinSettings => (ApplovinAdConfig)m_adsConfig;
        private string RewardedAdUnitId => ApplovinSettings.RewardedAdUnitId;
        private string InterstitialAdUnitId =>  ApplovinSettings.InterstitialAdUnitId;
        private string BannerAdUnitId => ApplovinSettings.BannerAdUnitId;

        public bool IsInitialized { get; private set; }

        private uint m_rewardedAdRetryAttempt;
        private uint m_interstitialRetryAttempt;
        private int m_delayMilliseconds = 10000;

        private IDisposable m_reloadRewardedAd;
        private IDisposable m_reloadInterstitial;

        public override void HideBanner()
        {
            if (!MaxSdk.IsInitialized() || !ApplovinSettings.EnableBannerOnStart)
                return;
            
            MaxSdk.HideBanner(BannerAdUnitId);
        }

        public override void OnShareAdsDataValueSet(AnalyticsStatus status)
        {
            if (MaxSdk.IsInitialized())
            {
                if (status == AnalyticsStatus.Enabled)
                {
                    MaxSdk.SetHasUserConsent(true);
                    MaxSdk.SetDoNotSell(false);
                }
                else if (status == AnalyticsStatus.Disabled)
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
            else
                RewardedVideoAdShowFailedEvent(AdStatus.EmptyApiUsageError);
        }
        
        protected override void ShowInterstitial()
        {
            if (IsInterstitialReady())
                MaxSdk.ShowInterstitial(InterstitialAdUnitId);
        }
        
        protected override void ShowBanner()
        {
            if (MaxSdk.IsInitialized() && ApplovinSettings.EnableBannerOnStart)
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

            MaxSdk.SetSdkKey(ApplovinSettings.MaxSdkKey);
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
        [System.Diagnostics.Conditional("DEBUG_UNITY")]
        protected virtual void InitDebug()
        {
            m_signalBus = Container.Resolve<SignalBus>();
            SRDebug.Instance.AddOptionContainer(new DebugApplovin());
        }
        
        private void OnSdkInitialized(MaxSdkBase.SdkConfiguration configuration)
        {
            // AppLovin SDK is initialized, configure and start loading ads.
            IsInitialized = true;
            LoadInterstitial();
            LoadRewardVideo();
            if(ApplovinSettings.EnableBannerOnStart)
                LoadBanner();
        }
        
        private void LoadRewardVideo()
        {
            MaxSdk.LoadRewardedAd(RewardedAdUnitId);
        }
        
        
        
        #region RewardedAd callbacks
        
        private void OnRewardedAdClicked(string adUnit, MaxSdkBase.AdInfo adInfo) => RewardedVideoAdClickedEvent();
        private void OnRewardedAdDisplayed(string adUnit, MaxSdkBase.AdInfo adInfo) => RewardedVideoAdOpenedEvent();
        private void OnRewardedAdHidden(string adUnit, MaxSdkBase.AdInfo adInfo)
        {
            RewardedVideoAdClosedEvent();
            LoadRewardVideo();
        }

        private void OnRewardedAdReceivedReward(string adUnit, MaxSdkBase.Reward reward, MaxSdkBase.AdInfo adInfo)
        {
            RewardedVideoAdRewardedEvent();
        }

        private void OnRewardedAdFailedToDisplay(string adUnit, MaxSdkBase.ErrorInfo errorCode, MaxSdkBase.AdInfo adInfo)
        {
            RewardedVideoAdShowFailedEvent(errorCode.Message);
        }
        
        private async void OnRewardAdFailedLoad(string adUnitId, MaxSdkBase.ErrorInfo errorCode)
        {
            m_rewardedAdRetryAttempt++;
            double retryDelay = Math.Pow(2, Math.Min(6, m_rewardedAdRetryAttempt));

            m_reloadRewardedAd?.Dispose();
            m_reloadRewardedAd = Observable.Timer(TimeSpan.FromSeconds(retryDelay)).Subscribe(l => LoadRewardVideo());
        }
        
        private void OnRewardedAdLoaded(string adUnit, MaxSdkBase.AdInfo adInfo)
        {
            m_rewardedAdRetryAttempt = 0;
            RewardedVideoAvailabilityChangedEvent(true);
        }

        #endregion
        
        #region Interstitial callbacks

        private void OnInterstitialAdLoaded(string adUnit, MaxSdkBase.AdInfo adInfo)
        {
            m_interstitialRetryAttempt = 0;
            InterstitialAdReadyEvent();
        }

        private void OnInterstitialAdLoadFailed(string adUnit, MaxSdkBase.ErrorInfo errorCode)
        {
            m_interstitialRetryAttempt++;
            double retryDelay = Math.Pow(2, Math.Min(6, m_interstitialRetryAttempt));
            
            m_reloadInterstitial?.Dispose();
            m_reloadInterstitial = Observable.Timer(TimeSpan.FromSeconds(retryDelay)).Subscribe(l => LoadInterstitial());
        }
        private void OnInterstitialAdFailedToDisplay(string adUnit, MaxSdkBase.ErrorInfo errorCode, MaxSdkBase.AdInfo adInfo) => InterstitialAdShowFailedEvent(errorCode.Message);
        private void OnInterstitialClicked(string adUnit, MaxSdkBase.AdInfo adInfo) => InterstitialAdClickedEvent();

        private void OnInterstitialHidden(string adUnit, MaxSdkBase.AdInfo adInfo) => InterstitialAdClosedEvent();
        #endregion

        #region Banner

        private void OnBannerAdLoaded(string adUnit, MaxSdkBase.AdInfo adInfo)
        {
            m_isBannerLoaded = true;
            BannerAdLoadedEvent();
        }

        private void OnBannerAdLoadFailed(string adUnit, MaxSdkBase.ErrorInfo code) => BannerAdLoadFailedEvent(code.Message);
        
        private void OnBannerAdClicked(string adUnit, MaxSdkBase.AdInfo adInfo) => BannerAdClickedEvent();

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
