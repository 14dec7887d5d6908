/*
 * Debug controls for the injected quality system. Awake shows the current quality level. The
 * public methods step quality down or up, or start and stop tracking, and each step displays the
 * level the system returns. Destroying the widget stops tracking.
 */
using Raldetra.QualitySystem.Analyzer;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace AssetsContent.Scripts.UI.Widgets {
    public class QualityWidget : MonoBehaviour {
        [SerializeField] private Text m_text;
        [Inject] private QualitySystem m_qualitySystem;

        private void Awake() {
            UpdateText(m_qualitySystem.QualityLevel);
        }

        private void OnDestroy() {
            // Tracking is stopped here even if StartTracking was never pressed.
            m_qualitySystem.StopTracking();
        }

        public void DecreaseQuality() {
            Debug.LogWarning($"[QualityWidget]: DecreaseQuality button pressed");
            var qualityLevel = m_qualitySystem.SetPrevQuality();
            UpdateText(qualityLevel);
        }

        public void IncreaseQuality() {
            Debug.LogWarning($"[QualityWidget]: IncreaseQuality button pressed");
            var qualityLevel = m_qualitySystem.SetNextQuality();
            UpdateText(qualityLevel);
        }

        public void StartTracking() {
            Debug.LogWarning($"[QualityWidget]: StartTracking button pressed");
            m_qualitySystem.StartTracking();
        }

        public void StopTracking() {
            Debug.LogWarning($"[QualityWidget]: StopTracking button pressed");
            m_qualitySystem.StopTracking();
        }

        private void UpdateText(QualityLevel qualityLevel) {
            // The log reads the system's QualityLevel property, while the label shows the argument
            // passed in.
            Debug.LogWarning($"[QualityWidget]: UpdateText called. Level: {m_qualitySystem.QualityLevel}");
            m_text.text = qualityLevel.ToString();
        }
    }
}
