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

        public event Action<QualityLevel> QualityLevelChanged = delegate { };

        public QualityLevel QualityLevel => m_currentQuality;

        public void Initialize()
        {
            SetDefaultQuality();
            StartTracking();
        }

        private void SetDefaultQuality()
        {
            QualityLevel quality = m_qualityAnalyzerSettings.QualitySteps[0];
            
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

        public void ChangeQualityNeeded (bool lower)
        {
        }

        private void SetQuality(QualityLevel quality)
        {
            ApplySettings(quality);
            Debug.Log(quality.ToString());
        }

        private void ApplySettings(QualityLevel quality)
        {
           var level = (int)quality.Quality;

           if (QualitySettings.GetQualityLevel() != level)
           {
               QualitySettings.SetQualityLevel(level);
           }
            
            m_currentQuality = quality;
        }
    }
}
