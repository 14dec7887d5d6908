/*
 * Keeps a sprite renderer hidden at start and lets other code show or hide it, turning it toward
 * the main camera every frame if that option is set. Awake caches Camera.main, rescales this
 * object so its world scale matches the configured target, and then disables the renderer.
 */
using UnityEngine;
using Zenject;

namespace Content.Scripts.Game.Items.ItemsRealisation
{
    public class HidingSpriteView : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer m_invisibleUiElement;
        [SerializeField] private bool m_uiFacingCamera;
        [SerializeField] private float m_targetLossyScale;

        private Camera m_camera;
        
        private void Awake()
        {
            m_camera = Camera.main;
            SetupLossyScale();
            m_invisibleUiElement.enabled = false;
        }

        private void SetupLossyScale()
        {
            // A target of zero keeps the authored scale.
            if (m_targetLossyScale == 0)
                return;
            
            var worldMat = transform.localToWorldMatrix;
            // Divides the target by the current world scale, so with local scale 1 under a parent
            // of scale 2 a target of 1 gives local scale 0.5 and world scale 1.
            var toWorldScale = new Vector3(
                m_targetLossyScale / worldMat.lossyScale.x,
                m_targetLossyScale / worldMat.lossyScale.y,
                m_targetLossyScale / worldMat.lossyScale.z
            );

            transform.localScale = toWorldScale;
        }

        public void Activate()
        {
            if (m_invisibleUiElement.enabled)
                return;
            
            m_invisibleUiElement.enabled = true;
        }

        public void Deactivate()
        {
            if (m_invisibleUiElement.enabled == false)
                return;
            
            m_invisibleUiElement.enabled = false;
        }

        private void Update()
        {
            if (m_uiFacingCamera)
                m_invisibleUiElement.transform.LookAt(m_camera.transform.position, Vector3.up);
        }
    }
}
