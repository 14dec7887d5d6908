/*
 * Drives the player character: each frame it passes the input state to a PlayerMoveController, as
 * long as the health controller reports health left. Touching an item's trigger starts a timed
 * enter sequence that vibrates, hides the start root, tweens the main root onto the item, starts
 * the item and fires PlayerEnterItem. The item's ExitItem event brings control back through
 * OnItemExit, which unsubscribes, fires PlayerExitItem and runs an exit sequence that places the
 * root at the exit point and resumes movement. Death reported by the health controller zeroes
 * velocity, idles movement and disables input, while public calls toggle visibility and key
 * ownership.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Content.Configs;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Signals;
using Content.Scripts.Utils;
using MoreMountains.NiceVibrations;
using DG.Tweening;
using Modules.Core.Modules.Scripts.Audio;
using UnityEngine;
using Zenject;
using Vector3 = UnityEngine.Vector3;

namespace Content.Scripts.BaseCharacters.Player
{
    public class PlayerController : BaseCharacterController
    {
        /// <summary>
        /// Times in seconds for entering and leaving an item; each coroutine waits for Duration
        /// minus MovePlayerDuration before moving the player, so Duration should be at least
        /// MovePlayerDuration.
        /// </summary>
        [System.Serializable]
        private class PlayerVfxSettings
        {
            [Header("Enter-Exit")]
            public float EnterDelay;
            public float EnterDuration;
            public float EnterGravityStrength;
            public float EnterMovePlayerDuration;
            [Header("Exit-OnRelease")]
            public float ExitDelay;
            public float ExitDuration;
            public float ExitGravityStrength;
            public float ExitMovePlayerDuration;
            public float ExitVfxHeight;
        }
        
        [SerializeField] private InputPlayerController m_inputController;
        [SerializeField] private PlayerHealthController m_playerHealthController;
        [SerializeField] private ParticleSystemForceField m_coinsForceField;
        [SerializeField] private GameObject m_keyRoot;
        [SerializeField] private Transform m_mainRoot;
        [SerializeField] private Transform m_cameraPoint;
        [SerializeField] private Material m_getDamageMaterial;
        [SerializeField] private float m_resetMaterialTime;
        [SerializeField] private int m_changeMaterialLoops;
        [SerializeField, Range(0f, 1f)] private float m_hapticIntensity;
        [SerializeField, Range(0f, 1f)] private float m_hapticSharpness;
        [SerializeField] private HapticTypes m_hapticTypeAndroid;
        [SerializeField] private PlayerVfxSettings m_vfxSettings;

        public PlayerVisibilityState VisibilityState => m_visibilityState;
        public bool InItem => m_inItem;
        public bool HasKey => m_hasKey;
        /// <summary>
        /// Built on first access with this controller and then reused.
        /// </summary>
        public PlayerModel PlayerModel => m_playerModel ??= new PlayerModel(this);

        public Transform CameraPoint => m_cameraPoint;

        public ParticleSystemForceField CoinsForceField => m_coinsForceField;

        public BaseItemController PlayerItem => m_currentItem;
        
        private PlayerVisibilityState m_visibilityState;
        /// <summary>
        /// Root shown only while the player is outside an item; ActivateItemRoot toggles it.
        /// </summary>
        [SerializeField] private Transform m_startRoot;
        private BaseItemController m_currentItem;
        private ContinuousVibrationUtility m_vibrationUtility;
        private PlayerMoveController m_moveController;
        private Rigidbody m_rigidbody;
        private float m_startHeight;
        private bool m_inItem;
        private bool m_hasKey;
        private PlayerModel m_playerModel;

        [Inject] private IAudioManager m_audioManager;
        [Inject] private PlayerMovementConfig m_movementConfig;
        [Inject] private SignalBus m_signalBus;
        
        public override void Awake()
        {
            // The rigidbody is fetched before the move controller is built because that controller
            // is given it; the PlayerDead subscription is undone in OnDestroy.
            base.Awake();
            
            m_rigidbody = GetComponent<Rigidbody>();
            m_moveController = new PlayerMoveController(m_rigidbody, m_inputController, m_movementConfig.RotationSpeed);
            m_vibrationUtility = new ContinuousVibrationUtility(m_hapticTypeAndroid, this);
            m_playerHealthController.PlayerDead += OnPlayerDead;
            MakeVisible();
        }

        public void MakeVisible()
        {
            m_visibilityState = PlayerVisibilityState.Visible;
            // Even when visible, the start root stays hidden while the player is inside an item.
            ActivateItemRoot(!m_inItem);
        }

        public void MakeInvisible()
        {
            m_visibilityState = PlayerVisibilityState.Invisible;
            ActivateItemRoot(false);
        }

        private void DeathLogic()
        {
            m_inputController.DisableInput();
        }

        public void DamagePlayer(int damage = 1, string damageSource = "")
        {
            AnimationController.PlayAnimation("Hit");
            ChangeViewMaterialWithReset(m_getDamageMaterial, m_resetMaterialTime, m_changeMaterialLoops);
            m_playerHealthController.RemoveHealth(damage, damageSource);
        }

        public void OnPlayerDead(string damageSource)
        {
            m_rigidbody.velocity = Vector3.zero;
            
            AnimationController.PlayAnimation("Death");
            
            m_moveController.SetState(MoveControllerState.Idle);
            DeathLogic();
        }

        private void Update()
        {
            // With no health left movement stops being driven, leaving the Idle state set by
            // OnPlayerDead in place.
            if (m_playerHealthController.HasHealth == false)
                return;
            
            m_moveController.IsNotInputting = !m_inputController.IsPlayerInputting;
            m_moveController.Move();
        }
        
        private void OnTriggerEnter(Collider other)
        {
            if (!other.TryGetComponent(out BaseItemController item))
                return;

            // Entering the trigger of the item already held is ignored; m_currentItem is set
            // before the coroutine's delays, so repeated contacts during the sequence do not start
            // it again.
            if (item == m_currentItem)
                return;

            m_currentItem = item;
            StartCoroutine(PlayEnterItemLogic(item));
        }

        private IEnumerator PlayEnterItemLogic(BaseItemController itemController)
        {
            yield return new WaitForSeconds(m_vfxSettings.EnterDelay);
            
            m_vibrationUtility.Play();
            
            // Example: EnterDuration 1.0 and EnterMovePlayerDuration 0.3 wait 0.7 here, then tween
            // for 0.3, so the move finishes as the full enter duration ends.
            yield return new WaitForSeconds(
                m_vfxSettings.EnterDuration - m_vfxSettings.EnterMovePlayerDuration);
            
            ActivateItemRoot(false);
            m_moveController.SetState(MoveControllerState.Idle);
            
            m_mainRoot.DOMove(itemController.transform.position,
                    m_vfxSettings.EnterMovePlayerDuration)
                .SetEase(Ease.OutCubic);
            
            // Subscribing before StartItemLogic means an exit raised while the item starts still
            // reaches OnItemExit.
            itemController.ExitItem += OnItemExit;
            itemController.StartItemLogic();
            m_inItem = true;
            m_signalBus.Fire(new PlayerEnterItem { ItemView = itemController.ItemView, ItemName = itemController.name });
        }

        private IEnumerator PlayItemExitLogic(Vector3 exitPos)
        {
            yield return new WaitForSeconds(m_vfxSettings.ExitDelay);
            
            m_vibrationUtility.Stop();
            
            yield return new WaitForSeconds(
                m_vfxSettings.ExitDuration - m_vfxSettings.ExitMovePlayerDuration);
            
            // Position and rotation are set directly rather than tweened, so the player reappears
            // at once, upright, at the exit point.
            m_mainRoot.position = exitPos;
            m_mainRoot.rotation = Quaternion.identity;
            ActivateItemRoot(true);
            m_moveController.SetState(MoveControllerState.Move);
        }

        private void OnItemExit(Vector3 exitPos)
        {
            m_inItem = false;
            // Unsubscribing pairs with the subscription made on entry, so later exits of this item
            // no longer reach this player.
            if (m_currentItem != null)
            {
                m_currentItem.ExitItem -= OnItemExit;
                m_signalBus.Fire(new PlayerExitItem { ItemView = m_currentItem.ItemView, ItemName = m_currentItem.name });
            }
            // Clearing the current item lets the same item be entered again on a later trigger
            // contact.
            m_currentItem = null;
            StartCoroutine(PlayItemExitLogic(exitPos));
        }

        public void SetCollisionMask(int layer)
        {
            gameObject.layer = layer;
        }

        public void ObtainKey()
        {
            m_hasKey = true;
            m_keyRoot.SetActive(true);
        }

        public void UseKey()
        {
            m_hasKey = false;
            m_keyRoot.SetActive(false);
        }
        
        private void ActivateItemRoot(bool value)
        {
            m_startRoot.gameObject.SetActive(value);
        }
        
        public override void OnDestroy()
        {
            m_playerHealthController.PlayerDead -= OnPlayerDead;
            // The utility may already be null if OnDestroy runs again, hence the null-conditional
            // call.
            m_vibrationUtility?.Stop();
            m_vibrationUtility = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Casts straight down up to 100 units against the floor layer and returns the hit point,
        /// or the start position unchanged when nothing is hit.
        /// </summary>
        public Vector3 PickPointOnFloor(Vector3 raycastStartPos)
        {
            var ray = new Ray(raycastStartPos, Vector3.down);
            if (Physics.Raycast(ray, out var hit, 100, LayerMasks.FloorLayer))
            {
                return hit.point;
            }

            return raycastStartPos;
        }
    }
}
