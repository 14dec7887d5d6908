/*
 * Controller for items that topple. At wake-up it records the view's starting rotation. Each frame
 * while the item is active, it checks whether the view has tilted past a set angle. A fallen item
 * that has a hiding sprite view makes the player invisible, and any other fallen item breaks. When
 * the player enters, the view's zone object is switched off.
 */
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.Interfaces;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.BaseFallingItem
{
    public class FallingObjectController : BaseItemController, IBreakable, IInvisible
    {
        [SerializeField] private float m_fallAngle;

        private HidingSpriteView m_hidingSpriteView;
        private Quaternion startRotation;

        public override void Awake()
        {
            base.Awake();
            m_hidingSpriteView = GetComponentInChildren<HidingSpriteView>();
            startRotation = m_view.transform.rotation;
        }

        public override void OnPlayerEnter(PlayerController player)
        {
            base.OnPlayerEnter(player);
            m_view.Zone.SetActive(false);
        }

        public override void Update()
        {
            base.Update();
            if (IsActive && IsFalling())
            {
                if (m_hidingSpriteView != null)
                    MakePlayerInvisible();
                else
                    Break();
            }
        }

        private protected virtual bool IsFalling()
        {
            // The tilt is measured against the rotation stored at wake-up; with a fall angle of
            // 45, a 50-degree tilt counts as fallen.
            return Quaternion.Angle(startRotation, m_view.transform.rotation) > m_fallAngle;
        }

        public void Break()
        {
            BaseBreakLogic();
        }

        public void MakePlayerInvisible()
        {
            m_hidingSpriteView.Activate();
            PlayerController.MakeInvisible();
        }
    }
}
