/*
 * Counts frames over windows of unscaled time while the app has focus. At the end of each window
 * it compares the average rate with two bounds derived from the target rate and raises LowFPS or
 * HighFPS. Init must come first, because Update reads its settings.
 */
using System;
using UnityEngine;

namespace Raldetra.QualitySystem.Analyzer
{
    internal class FPSAnalyzer : MonoBehaviour
    {
        private int frame = 0;
        private float duration;
        private float averageFps;
        private float targetFps;

        private bool m_hasFocus;
        private QualityAnalyzerSettings settings;
        public event Action LowFPS;
        public event Action HighFPS;

        public void FireLowFPS()
        {
            LowFPS?.Invoke();
        }

        public void FireHighFPS()
        {
            HighFPS?.Invoke();
        }

        public void Init(QualityAnalyzerSettings settings)
        {
            this.settings = settings;

            targetFps = settings.TrackFrequency;
            // The target is truncated, then raised by one, so a target of 60.5 caps rendering at
            // 61.
            Application.targetFrameRate = (int)targetFps + 1;
        }

        private void Update()
        {
            // Unfocused frames go uncounted, and the flag stays false until Unity reports focus.
            if (!m_hasFocus) return;

            frame++;
            duration += Time.unscaledDeltaTime;

            if (!(duration >= settings.TrackDuration)) return;

            AnalyzeFps();

            frame = 0;
            duration = 0;
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            m_hasFocus = hasFocus;
        }

        private void AnalyzeFps()
        {
            averageFps = frame / duration;

            var targetFpsThresholdIncrease = targetFps + targetFps * settings.IncreaseRatio;
            var targetFpsThresholdDecrease = targetFps * settings.DecreaseRatio;

            // With target 60 and ratios 0.1 and 0.9, the bounds are 66 and 54, so an average of 50
            // fires LowFPS and one of 58 fires neither.
            if (averageFps < targetFpsThresholdDecrease)
            {
                FireLowFPS();
            }
            else if (averageFps > targetFpsThresholdIncrease)
            {
                FireHighFPS();
            }
        }
    }
}
