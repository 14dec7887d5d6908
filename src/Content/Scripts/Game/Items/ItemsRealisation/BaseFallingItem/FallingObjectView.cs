/*
 * View for toppling items. At wake-up it shows the optional hide sprite and the zone, and it
 * caches its own collider. Deactivate hides the hide sprite. DisableView sets the fade value to 1,
 * turns off the cached collider when one exists and calls DeactivatePhysics(true).
 */
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.BaseFallingItem
{
    public class FallingObjectView : Base.BaseItemView
    {
        [SerializeField] private GameObject m_directionArrows;
        [SerializeField] private GameObject m_hideSprite;

        private Collider m_physicsCollider;

        public override void Awake()
        {
            base.Awake();
            // The hide sprite is optional, so each use checks it for null.
            if (m_hideSprite != null)
            {
                m_hideSprite.SetActive(true);
            }

            Zone.SetActive(true);
            m_physicsCollider = GetComponent<Collider>();
        }

        public override void Activate()
        {
        }

        public override void Deactivate()
        {
            if (m_hideSprite != null)
            {
                m_hideSprite.SetActive(false);
            }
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
