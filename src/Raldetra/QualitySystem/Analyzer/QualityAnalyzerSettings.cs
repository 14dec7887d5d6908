/*
 * Inspector-set asset that holds the quality presets, a default level and the frame-rate tracking
 * values the FPS analyzer reads, all exposed read-only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raldetra.QualitySystem.Analyzer
{
    [CreateAssetMenu(fileName = "QualityAnalyzerSettings",
        menuName = "Configs/Settings/Quality/QualityAnalyzerSettings", order = 0)]
    public class QualityAnalyzerSettings : ScriptableObject
    {
        [SerializeField]
        private List<QualityPreset> m_presets;
        [SerializeField, Space] private QualityLevel m_defaultQualityLevel;
        [SerializeField] private bool trackFps;
        [SerializeField] private bool setDefaultOnMenu;
        /// <summary>
        /// Window length in seconds over which frames are averaged before each check.
        /// </summary>
        [SerializeField, Range(.1f, 10)] private float trackDuration;
        [SerializeField, Range(30, 120)] private float trackFrequency;

        /// <summary>
        /// Both ratios turn the target into bounds: IncreaseRatio adds that fraction of the target
        /// and DecreaseRatio multiplies it, so 0.2 and 0.8 at target 50 give 60 and 40.
        /// </summary>
        [SerializeField, Range(0, 1)] private float increaseRatio;
        [SerializeField, Range(0, 1)] private float decreaseRatio;

        public bool TrackFPS => trackFps;
        public bool SetDefaultOnMenu => setDefaultOnMenu;
        public float TrackDuration => trackDuration;
        public float TrackFrequency => trackFrequency;
        public float IncreaseRatio => increaseRatio;
        public float DecreaseRatio => decreaseRatio;
        public List<QualityPreset> Presets => m_presets;
        public QualityLevel DefaultQualityLevel => m_defaultQualityLevel;
    }
}
