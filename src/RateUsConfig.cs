/*
 * Holds the rate-us settings as a ScriptableObject asset. The show list and the show-once flag are
 * tagged with remote config keys. The interstitial timer option is only serialized on the asset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Raldetra.Core.RemoteConfigs;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "RateUsConfig", menuName = "Config/Raldetra/RateUs")]
[SuppressMessage("ReSharper", "CheckNamespace")]
public class RateUsConfig : RemoteConfig {
    [RemoteIntListField(key = "RateUsShowAt")]
    public List<int> RateUsShowAt = new List<int> { 5, 7, 11 };

    [RemoteBoolField(key = "RateUsShowOnce")]
    public bool RateUsShowOnce = false;

    /// <summary>
    /// Has no remote key, so only the value serialized on the asset sets it. It is read through the
    /// property below.
    /// </summary>
    [SerializeField]
    private bool m_clearInterstitialTimeoutAfterRateUs = true;

    public bool ClearInterstitialTimeoutAfterRateUs => m_clearInterstitialTimeoutAfterRateUs;
}
