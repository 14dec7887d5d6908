/*
 * Ball movement controller whose tick defers fully to the inherited movable-object movement; it
 * also holds an inspector-set renderer transform and rotation speed.
 */
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Ball
{
    public class BallMovementController : BaseMovableItem.MovableObjectMovementController
    {
        [SerializeField] private Transform m_ballRenderer;
        [SerializeField] private float m_rendererRotationSpeed;

        public override void Tick(Transform movingTransform)
        {
            base.Tick(movingTransform);
        }
    }
}
