/*
 * Holds the ad settings for interstitial timing, reload attempts and banner placement, and exposes
 * them through read-only properties.
 */
using UnityEngine;
using Raldetra.Core.RemoteConfigs;

namespace Raldetra.Core.Ads {
    public abstract class AbstractAdConfig : RemoteConfig {
        /// <summary>
        /// Only the interstitial timeout carries the remote float attribute; the reload settings
        /// and banner options are read as serialized values.
        /// </summary>
        [Header("InterstitalAd")]
        [SerializeField]
        [RemoteFloatField]
        private float m_interstitialTimeout;
        [SerializeField]
        private int m_interstitialReloadTimeoutSec;
        [SerializeField]
        private int m_interstitialReloadMaxAttempts;
        [SerializeField]
        private bool m_enableBannerOnStart;
        [SerializeField]
        private BannerPosition m_bannerPosition;
        [SerializeField]
        [RemoteBoolField]
        private bool m_shouldLoadAds = true;
        
        public float InterstitialTimeout => m_interstitialTimeout;
        public int InterstitialReloadTimeoutSec => m_interstitialReloadTimeoutSec;
        public int InterstitialReloadMaxAttempts => m_interstitialReloadMaxAttempts;
        public bool EnableBannerOnStart => m_enableBannerOnStart;
        public BannerPosition BannerPosition => m_bannerPosition;
        public bool ShouldLoadAds => m_shouldLoadAds;
    }
}
