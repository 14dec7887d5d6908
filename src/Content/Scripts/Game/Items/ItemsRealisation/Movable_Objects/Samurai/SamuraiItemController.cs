/*
 * Each frame, sets the "Run" animation flag from activity and joystick input. It also plays a
 * footsteps sound when the player enters the samurai.
 */
using Content.Scripts.BaseCharacters;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Samurai
{
    public class SamuraiItemController : MovableObjectController
    {
        [SerializeField]
        AnimationController m_animationController;
        public override void Update()
        {
            base.Update();
            // Run is true only when active and the joystick is off centre. Zero input gives false
            // even while the samurai is controlled.
            m_animationController.SetBool("Run", IsActive && m_movementController.JoystickMovement != Vector2.zero);
        }

        public override void OnPlayerEnter(PlayerController player)
        {
            base.OnPlayerEnter(player);
            m_audioManager.PlaySound("footsteps");
        }
    }
}
