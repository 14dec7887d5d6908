/*
 * Samples the frame rate once after a start-up delay and picks one of two quality presets. After
 * m_delay real-time seconds, a coroutine turns every frame's unscaled delta time into whole frames
 * per second. The first frame below m_bottomFps applies the low preset, and the first frame above
 * m_topFps applies the high preset; either one ends the check. If every frame stays inside the
 * band until m_period seconds have passed, no preset is applied and IsLowPerformance stays false.
 * Disabling the component stops the check, and enabling it again restarts the whole delay and
 * period.
 */
using System;
using System.Collections;
using UnityEngine;

public class CheckPerformance : MonoBehaviour
{
    /// <summary>
    /// Frames between m_bottomFps and m_topFps count as neither slow nor fast and keep the check
    /// running.
    /// </summary>
    [SerializeField]
    private float m_bottomFps = 58.0f;
    [SerializeField]
    private float m_topFps = 62.0f;

    [SerializeField]
    private float m_delay = 3;
    [SerializeField]
    private float m_period = 20;
    
    [SerializeField,Header("Configure")]
    private QualitySettingsItem m_lowQualitySettingsItem;

    [SerializeField]
    private QualitySettingsItem m_highQualitySettingsItem;

    private Coroutine m_checkPerformanceCoroutine;

    public bool IsLowPerformance { get; private set; }

    private void OnEnable()
    {
        // Each enable starts a fresh check that uses the serialized delay and period.
        m_checkPerformanceCoroutine = StartCoroutine(CheckPerformanceCoroutine(m_delay,m_period));
    }

    private void OnDisable()
    {
        if (m_checkPerformanceCoroutine != null)
        {
            StopCoroutine(m_checkPerformanceCoroutine);
        }
    }

    private IEnumerator CheckPerformanceCoroutine(float delay = 3.0f,float period = 20.0f)
    {
        // Real-time waiting and unscaled delta time keep the measurement independent of
        // Time.timeScale, so slow motion or a pause does not look like a low frame rate.
        yield return new WaitForSecondsRealtime(delay);

        while (period > 0)
        {
            // Period is a countdown in real seconds. For example, at 0.016 s per frame a 20 s
            // period lasts about 1250 frames.
            period -= Time.unscaledDeltaTime;

            // The cast truncates the value. A delta of 0.02 s gives 50 fps, which is below 58 and
            // selects low quality. A delta of 0.0166 s gives 60.24, truncated to 60, which sits
            // inside the band, so checking goes on.
            int fps = (int)(1f / Time.unscaledDeltaTime);

            if (fps < m_bottomFps)
            {
                SwitchToLowQuality();
                yield break;
            }

            if (fps > m_topFps)
            {
                SwitchToHighQuality();
                yield break;
            }

            yield return null;
        }
    }

    private void SwitchToLowQuality()
    {
        ApplyQualitySettingsItem(m_lowQualitySettingsItem);
        IsLowPerformance = true;
    }

    private void SwitchToHighQuality()
    {
        ApplyQualitySettingsItem(m_highQualitySettingsItem);
        IsLowPerformance = false;
    }

    /// <summary>
    /// Overwrites the target frame rate and seven global quality settings at once, and each value
    /// replaces whatever the active quality level had set.
    /// </summary>
    private void ApplyQualitySettingsItem(QualitySettingsItem qualitySettingsItem)
    {
        Application.targetFrameRate = qualitySettingsItem.TargetFrameRate;
        QualitySettings.shadowResolution = qualitySettingsItem.ShadowResolution;
        QualitySettings.anisotropicFiltering = qualitySettingsItem.AnisotropicFiltering;
        QualitySettings.masterTextureLimit = qualitySettingsItem.MasterTextureLimit;
        QualitySettings.skinWeights = qualitySettingsItem.SkinWeights;
        QualitySettings.vSyncCount = qualitySettingsItem.VSyncCount;
        QualitySettings.lodBias = qualitySettingsItem.LodBias;
        QualitySettings.particleRaycastBudget = qualitySettingsItem.ParticleRaycastBudget;
    }

    /// <summary>
    /// One serializable preset that is edited in the inspector. Each field maps one to one onto the
    /// Application or QualitySettings property of the same name.
    /// </summary>
    [Serializable]
    public class QualitySettingsItem
    {
        public int TargetFrameRate;
        public ShadowResolution ShadowResolution;
        public AnisotropicFiltering AnisotropicFiltering;
        public int MasterTextureLimit;
        public SkinWeights SkinWeights;
        public int VSyncCount;
        public float LodBias;
        public int ParticleRaycastBudget;
    }
}
