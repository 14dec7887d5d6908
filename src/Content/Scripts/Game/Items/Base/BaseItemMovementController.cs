/*
 * Base for item movement. It implements IMovementController and IItemController.
 * BaseItemController ticks the instance held in its serialized field, and if that instance sits on
 * the same GameObject it also activates and deactivates it with the player. Tick does nothing
 * here; subclasses move the given transform and report speed through SetAnimationSpeed.
 */
using Content.Scripts.BaseCharacters.Interfaces;
using Content.Scripts.Game.Items.Interfaces;
using Interfaces;
using UnityEngine;
using Zenject;

namespace Content.Scripts.Game.Items.Base
{
    public class BaseItemMovementController : MonoBehaviour, IMovementController, IItemController
    {
        [Inject]
        private IJoystickMovement m_joystickMovement;

        private ItemState m_itemState;
        private float m_animationSpeed;

        public ItemState ItemState
        {
            get
            {
                return this.m_itemState;
            }
        }
        /// <summary>
        /// Read live from the injected joystick on each access, as a normalized position.
        /// </summary>
        public Vector2 JoystickMovement
        {
            get
            {
                return m_joystickMovement.CurrentNormalPosition;
            }
        }

        public float AnimationSpeed
        {
            get
            {
                return this.m_animationSpeed;
            }
        }

        /// <summary>
        /// Called each frame by BaseItemController with the item's view transform, only while the
        /// player is in the item.
        /// </summary>
        public virtual void Tick(Transform movingTransform)
        {
        }

        public virtual void Activate()
        {
            this.m_itemState = ItemState.WithPlayer;
        }

        public virtual void Deactivate()
        {
            this.m_itemState = ItemState.Empty;
        }

        protected virtual void SetAnimationSpeed(float speed)
        {
            this.m_animationSpeed = speed;
        }
    }
}
