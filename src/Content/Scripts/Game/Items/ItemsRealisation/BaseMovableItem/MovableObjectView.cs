/*
 * View for movable items. It turns on the zone at wake-up. DisableView sets the fade value to 1,
 * disables the collider when one is held and deactivates physics.
 */
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem
{
    public class MovableObjectView : Base.BaseItemView
    {
        private Collider m_physicsCollider;

        public override void Awake()
        {
            base.Awake();
            Zone.SetActive(true);
        }

        public override void DisableView()
        {
            SetFadeValue(1f);
            if (m_physicsCollider != null)
            {
                m_physicsCollider.enabled = false;
            }

            DeactivatePhysics(true);
        }
    }
}
