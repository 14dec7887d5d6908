/*
 * Lets the player take over an item and hands it back. StartItemLogic or an external call to
 * OnPlayerEnter stores the player, activates the item controllers, switches the view to its active
 * look and physics, and listens for joystick release. While the state is WithPlayer, Update passes
 * the view transform to the movement controller each frame. A joystick release, or a break while
 * active, goes through FireItemExit, which raises ExitItem with the exit point's position and then
 * runs OnPlayerExit to undo the entry. RespawnView restores the view pose saved in Awake.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Interfaces;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Interfaces;
using DG.Tweening;
using Modules.Core.Modules.Scripts.Audio;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Content.Scripts.Game.Items.Base
{
    public class BaseItemController : MonoBehaviour
    {
        /// <summary>
        /// Starts with an empty handler so the event always has a target; subscribers receive the
        /// world position of the view's exit point.
        /// </summary>
        public event Action<Vector3> ExitItem = _ => { };

        [SerializeField]
        private Transform m_itemRoot;
        [SerializeField]
        protected BaseItemView m_view;
        [SerializeField]
        private BoxCollider activatorCollider;
        [SerializeField]
        protected BaseItemMovementController m_movementController;
        [SerializeField]
        protected BaseTutorialController m_tutorialController;
        [SerializeField]
        private UnityEvent m_onPlayerEnter;
        [SerializeField]
        private UnityEvent m_onPlayerExit;
        protected PlayerController PlayerController;

        [Inject]
        protected IAudioManager m_audioManager;
        [Inject]
        private IJoystickMovement m_joystickMovement;

        /// <summary>
        /// Set to WithPlayer only at the end of OnPlayerEnter; controller activation, deactivation
        /// and respawn all reset it to Empty.
        /// </summary>
        private ItemState m_itemState;

        /// <summary>
        /// Local pose of the view captured in Awake, so RespawnView can put a moved view back.
        /// </summary>
        private Vector3 m_startViewPos;
        private Quaternion m_startViewRot;

        private List<IItemController> m_controllers;

        public BoxCollider ActivatorCollider
        {
            get
            {
                return this.activatorCollider;
            }
        }

        public BaseItemView ItemView
        {
            get
            {
                return this.m_view;
            }
        }

        public Transform ItemRoot
        {
            get
            {
                return this.m_itemRoot;
            }
        }

        public BaseItemMovementController MovementController
        {
            get
            {
                return this.m_movementController;
            }
        }

        public ItemState ItemState
        {
            get
            {
                return this.m_itemState;
            }
        }

        public bool IsActive => this.m_itemState == ItemState.WithPlayer;

        /// <summary>
        /// Puts the view back at its Awake pose and reactivates every controller, leaving the state
        /// Empty so Update stops ticking movement.
        /// </summary>
        protected void RespawnView()
        {
            this.m_view.transform.localPosition = this.m_startViewPos;
            this.m_view.transform.localRotation = this.m_startViewRot;
            this.SetItemState(ItemState.Empty);
            this.ActivateAllControllers();
        }

        public void ShakeView(float duration, Vector3 strength)
        {
            var sequence = DOTween.Sequence();
            // With duration 1, the view shakes for 0.8s with vibrato 5 and randomness 90, then
            // rotates back to a local zero rotation over 0.1s, 0.9s in total.
            sequence.Append(this.m_view.transform.DOShakeRotation(duration * 0.8f, strength, 5, 90, false, ShakeRandomnessMode.Harmonic));
            sequence.Append(this.m_view.transform.DOLocalRotate(Vector3.zero, 0.1f * duration));
            sequence.Play();
        }

        public virtual void Awake()
        {
            this.SetItemState(ItemState.Empty);
            // Collects every IItemController on this same GameObject; only these are switched on
            // and off with the player.
            this.m_controllers = new List<IItemController>(GetComponents<IItemController>());
            this.SaveStartViewPosition();
        }

        protected void SetItemState(ItemState state)
        {
            this.m_itemState = state;
        }

        public virtual void Update()
        {
            // Movement runs only while the player is in the item, and it moves the view transform,
            // not the item root.
            if (this.m_itemState == ItemState.WithPlayer)
            {
                this.m_movementController.Tick(this.m_view.transform);
            }
        }

        private void SaveStartViewPosition()
        {
            this.m_startViewPos = this.m_view.transform.localPosition;
            this.m_startViewRot = this.m_view.transform.localRotation;
        }

        protected virtual void FireItemExit([Optional] Transform point)
        {
            this.m_audioManager.PlaySound("item_exit");
            // ExitItem is raised before OnPlayerExit clears PlayerController, so subscribers run
            // while the item still counts as entered.
            ExitItem?.Invoke(point.position);
            this.OnPlayerExit(this.PlayerController);
        }

        public void StartItemLogic()
        {
            // Enters with whichever PlayerController Unity's scene-wide search returns.
            this.OnPlayerEnter(FindObjectOfType<PlayerController>());
        }

        public virtual void BaseBreakLogic()
        {
            this.m_view.PlayBreakAnimation();
            // Exit fires only while the player is in the item; a break while empty just plays the
            // break effect.
            if (this.IsActive)
                this.FireItemExit(this.m_view.ExitPos);
        }

        private void OnJoystickRelease()
        {
            this.FireItemExit(this.m_view.ExitPos);
        }

        private void ActivateAllControllers()
        {
            foreach (IItemController control in this.m_controllers)
            {
                control.Activate();
            }
            this.SetItemState(ItemState.Empty);
        }

        private void DeactivateAllControllers()
        {
            foreach (IItemController control in this.m_controllers)
            {
                control.Deactivate();
            }
            this.SetItemState(ItemState.Empty);
        }

        public virtual void OnPlayerEnter(PlayerController player)
        {
            this.m_audioManager.PlaySound("item_enter");
            this.PlayerController = player;
            this.ActivateAllControllers();
            // Must come after ActivateAllControllers, because that call resets the state to Empty;
            // in the other order Update would never tick movement.
            this.SetItemState(ItemState.WithPlayer);
            this.m_view.Activate();
            this.m_view.PlayEnterAnimation();
            // Paired with the removal in OnPlayerExit, so only the item the player is in reacts to
            // a joystick release.
            this.m_joystickMovement.OnJoystickDisable += this.OnJoystickRelease;
            this.m_onPlayerEnter.Invoke();
        }

        protected virtual void OnPlayerExit(PlayerController player)
        {
            this.m_audioManager.PlaySound("item_exit");
            // Unsubscribing here stops a later joystick release from firing another exit for this
            // item.
            this.m_joystickMovement.OnJoystickDisable -= this.OnJoystickRelease;
            this.DeactivateAllControllers();
            this.m_view.Deactivate();
            this.m_view.PlayExitAnimation();
            this.PlayerController = null;
            this.m_onPlayerExit.Invoke();
        }
    }
}
