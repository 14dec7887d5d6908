/*
 * In LateUpdate, writes one minus a canvas group's alpha into the skin material's _Transparency,
 * so the model fades with its panel; the value is written only when alpha changes.
 */
using UnityEngine;

namespace AssetsContent.Scripts.UI
{
    public class SkinTransparencyApplier : MonoBehaviour
    {
        [SerializeField] private CanvasGroup m_canvasGroup;
        [SerializeField] private Material m_skinMaterial;
        private float m_alpha;

        private static readonly int Transparency = Shader.PropertyToID("_Transparency");

        private void LateUpdate()
        {
            var alpha = m_canvasGroup.alpha;
            if (m_alpha == alpha)
                return;
            m_alpha = alpha;
            // Alpha 0.25 gives a transparency of 0.75.
            m_skinMaterial.SetFloat(Transparency, 1 - alpha);
        }
    }
}
