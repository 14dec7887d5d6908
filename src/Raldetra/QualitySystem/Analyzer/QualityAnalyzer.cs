/*
 * On Zenject initialization it spawns a new GameObject with an FPS analyzer fed the injected
 * settings. It turns the analyzer's low and high events into ChangeQualityNeeded with false or
 * true, and Dispose destroys that object.
 */
using System;
using Raldetra.QualitySystem.Analyzer;
using UnityEngine;
using Zenject;

namespace Raldetra.QualitySystem.Analyzer
{
    public class QualityAnalyzer : IInitializable, IDisposable
    {
        [Inject]
        private QualityAnalyzerSettings settings;
        private GameObject trackingGO;
        public event Action<bool> ChangeQualityNeeded;

        #region IInitializable

        public void Initialize()
        {
            StartTracking();
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            StopTracking();
        }

        #endregion

        public void StartTracking()
        {
            // Repeated calls while tracking keep the one existing analyzer.
            if (trackingGO != null) return;
            trackingGO = new GameObject("[Analyzer]");
            // It measures for the whole app, as the project context's services live across scenes.
            GameObject.DontDestroyOnLoad(trackingGO);
            var analyzer = trackingGO.AddComponent<FPSAnalyzer>();
            analyzer.Init(settings);

            analyzer.LowFPS += OnLowFPS;
            analyzer.HighFPS += OnHighFPS;
        }

        public void StopTracking()
        {
            GameObject.Destroy(trackingGO);
            // Clearing the field lets a later StartTracking build a fresh analyzer.
            trackingGO = null;
        }

        private void OnLowFPS()
        {
            ChangeQualityNeeded?.Invoke(false);
        }

        private void OnHighFPS()
        {
            ChangeQualityNeeded?.Invoke(true);
        }
    }
}
