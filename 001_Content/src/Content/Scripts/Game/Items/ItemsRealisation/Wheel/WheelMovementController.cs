using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Content.Scripts.Game.Items.Players;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Wheel
{
    public class WheelMovementController : MovableObjectMovementController
    {
        [SerializeField]
        Transform m_ballRenderer;
        [SerializeField]
        float m_rendererRotationSpeed = 5f;
        public override void Tick(Transform movingTransform)
        {
            var newLocalPosition = movingTransform.localPosition +
                                   movingTransform.up * (currentSpeed * Time.deltaTime);
            movingTransform.localPosition =
                Vector3.Lerp(movingTransform.localPosition, newLocalPosition, lerpStep * Time.deltaTime);
            var newRotation = movingTransform.localRotation * Quaternion.Euler(0,currentSpeed,0);
            movingTransform.localRotation = Quaternion.Slerp(movingTransform.localRotation, newRotation, lerpStep  * Time.deltaTime);
            if (m_ballRenderer != null)
            {
                var localPositionRenderer = m_ballRenderer.localPosition;
                m_ballRenderer.localPosition = Vector3.Lerp(localPositionRenderer, newLocalPosition, lerpStep * Time.deltaTime);
                var rotationRenderer = m_ballRenderer.rotation *
                                       Quaternion.Euler(currentSpeed * m_rendererRotationSpeed, 0,0);
                m_ballRenderer.rotation =
                    Quaternion.Slerp(m_ballRenderer.rotation, rotationRenderer, lerpStep * Time.deltaTime);
            }
        }
    }
}
