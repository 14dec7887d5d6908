/*
 * Moves the Unity quality level up or down when a QualityAnalyzer asks and announces each change.
 * Initialize subscribes to the analyzer, applies the configured default preset and starts
 * tracking, while Dispose stops tracking. Each step moves one place through the settings' preset
 * list, clamped at both ends. ApplySettings copies the matched preset's shadow, anti-aliasing,
 * particle and texture values into QualitySettings and records the new current level.
 */
using System;
using Raldetra.GameCore.Model;
using UnityEngine;
using Zenject;

namespace Raldetra.QualitySystem.Analyzer
{
    public class QualitySystem : IInitializable, IDisposable
    {
        [Inject] private QualityAnalyzerSettings m_qualityAnalyzerSettings = null;
        [Inject] private QualityAnalyzer m_qualityAnalyzer = null;
        [Inject] private SignalBus m_signalBus;
        private QualityLevel m_currentQuality;

        /// <summary>
        /// Starts with an empty handler so it can be invoked without a null check.
        /// </summary>
        public event Action<QualityLevel> QualityLevelChanged = delegate { };

        public QualityLevel QualityLevel => m_currentQuality;

        public void Initialize()
        {
            m_qualityAnalyzer.ChangeQualityNeeded += ChangeQualityNeeded;
            // Applied directly, so no QualityLevelChanged is raised for the starting level.
            SetDefaultQuality();
            StartTracking();
        }

        private void SetDefaultQuality()
        {
            QualityLevel quality = m_qualityAnalyzerSettings.DefaultQualityLevel;
            
            SetQuality(quality);
        }

        public void Dispose()
        {
            StopTracking();
        }

        public void StopTracking()
        {
            m_qualityAnalyzer.StopTracking();
        }

        public void StartTracking()
        {
            m_qualityAnalyzer.StartTracking();
        }

        // The analyzer passes true when the frame rate is high (quality up) and false when it is low.
        public void ChangeQualityNeeded (bool raise)
        {
            if (raise)
                SetNextQuality();
            else
                SetPrevQuality();
        }

        public QualityLevel SetNextQuality() => StepQuality(1);

        public QualityLevel SetPrevQuality() => StepQuality(-1);

        private QualityLevel StepQuality(int step)
        {
            var presets = m_qualityAnalyzerSettings.Presets;
            // If the current level is missing, FindIndex gives -1, so either step lands on index
            // 0. With presets Low, Medium, High at High, a step of +1 gives 3, clamped to 2.
            var index = Mathf.Clamp(presets.FindIndex(p => p.QualityLevel == m_currentQuality) + step, 0, presets.Count - 1);
            // At either end the clamp yields the same level, so nothing is applied and no event
            // fires.
            if (presets[index].QualityLevel != m_currentQuality)
            {
                SetQuality(presets[index].QualityLevel);
                QualityLevelChanged(m_currentQuality);
            }
            return m_currentQuality;
        }

        private void SetQuality(QualityLevel quality)
        {
            ApplySettings(quality);
            Debug.Log(quality.ToString());
        }

        private void ApplySettings(QualityLevel quality)
        {
           // The enum's numeric value is used directly as Unity's quality-level index.
           var level = (int)quality;
           var data = m_qualityAnalyzerSettings.Presets.Find(p => p.QualityLevel == quality)?.Data;
           if (data != null)
           {
               QualitySettings.shadowResolution = data.ShadowResolution;
               QualitySettings.shadows = data.ShadowQuality;
               QualitySettings.shadowCascades = data.ShadowCascades;
               QualitySettings.antiAliasing = data.AntiAliasing;
               QualitySettings.particleRaycastBudget = data.ParticleRaycastBudget;
               QualitySettings.masterTextureLimit = data.MasterTextureLimit;
           }

           // With no matching preset only this index switch happens, yet the current level is
           // still recorded below.
           if (QualitySettings.GetQualityLevel() != level)
           {
               QualitySettings.SetQualityLevel(level);
           }
            
            m_currentQuality = quality;
        }
    }
}
