/*
 * Rolls the wheel each tick. The transform moves along its up axis and spins about local Y, both
 * eased toward their targets by a factor of m_lerpStep times deltaTime. The optional ball renderer
 * eases toward the same target position and tumbles about X.
 */
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Wheel
{
    public class WheelMovementController : MovableObjectMovementController
    {
        [SerializeField]
        Transform m_ballRenderer;
        [SerializeField]
        float m_rendererRotationSpeed = 5f;
        [SerializeField]
        float m_currentSpeed;
        [SerializeField]
        float m_lerpStep;
        public override void Tick(Transform movingTransform)
        {
            // The target lies m_currentSpeed times deltaTime ahead along the transform's up axis.
            var newLocalPosition = movingTransform.localPosition +
                                   movingTransform.up * (m_currentSpeed * Time.deltaTime);
            // The lerp covers only part of the gap. With m_lerpStep 10 and deltaTime 0.02, the
            // factor is 0.2, so the wheel moves 20% of the way per tick.
            movingTransform.localPosition =
                Vector3.Lerp(movingTransform.localPosition, newLocalPosition, m_lerpStep * Time.deltaTime);
            // The target turn is m_currentSpeed degrees about local Y, not scaled by deltaTime;
            // only the slerp factor depends on frame time.
            var newRotation = movingTransform.localRotation * Quaternion.Euler(0,m_currentSpeed,0);
            movingTransform.localRotation = Quaternion.Slerp(movingTransform.localRotation, newRotation, m_lerpStep  * Time.deltaTime);
            if (m_ballRenderer != null)
            {
                var localPositionRenderer = m_ballRenderer.localPosition;
                m_ballRenderer.localPosition = Vector3.Lerp(localPositionRenderer, newLocalPosition, m_lerpStep * Time.deltaTime);
                // Renderer roll is speed times m_rendererRotationSpeed degrees about X in world
                // space. For example, speed 5 and factor 5 give a 25-degree target, eased by the
                // same slerp factor.
                var rotationRenderer = m_ballRenderer.rotation *
                                       Quaternion.Euler(m_currentSpeed * m_rendererRotationSpeed, 0,0);
                m_ballRenderer.rotation =
                    Quaternion.Slerp(m_ballRenderer.rotation, rotationRenderer, m_lerpStep * Time.deltaTime);
            }
        }
    }
}
