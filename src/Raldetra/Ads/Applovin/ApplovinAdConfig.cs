/*
 * A ScriptableObject asset that holds AppLovin MAX keys and a flag for disabling ads in China. The
 * getters read from one serialized Keys block, which SetKeys can overwrite from JSON at runtime.
 */
using Raldetra.Core.Ads;
using UnityEngine;

namespace Raldetra.Ads.Applovin
{
    [CreateAssetMenu(menuName = "Forge/Ads/Applovin/AdConfig")]
    public class ApplovinAdConfig : AbstractAdConfig
    {
        [System.Serializable] public class Keys
        {
            public string m_maxSdkKey;
            public CrossPlatformKey m_bannerAdUnityId;
            public CrossPlatformKey m_interstitialAdUnitId;
            public CrossPlatformKey m_rewardedlAdUnitId;
        }

        [Header("Main")]
        [SerializeField] private Keys m_keys;
        [Header("Chinese Settings")]
        [SerializeField] private bool m_isChineseDisabled;

        public bool IsChineseDisabled => m_isChineseDisabled;
        public string MaxSdkKey => m_keys.m_maxSdkKey;
        /// <summary>
        /// Each CrossPlatformKey is returned as the key of the running platform.
        /// </summary>
        public string RewardedAdUnitId => m_keys.m_rewardedlAdUnitId.GetKey();
        public string InterstitialAdUnitId => m_keys.m_interstitialAdUnitId.GetKey();
        public string BannerAdUnitId => m_keys.m_bannerAdUnityId.GetKey();

        /// <summary>
        /// Only fields named in the JSON, such as "m_maxSdkKey", change; the others keep their
        /// values.
        /// </summary>
        public void SetKeys(string json) => JsonUtility.FromJsonOverwrite(json, m_keys);
    }
}
