using System;
using System.Collections;
using System.Collections.Generic;
using Content.Configs;
using Content.Scripts.Game.Coins;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.InGame;
using Content.Scripts.Utils;
using MoreMountains.NiceVibrations;
using Modules.Audio;
using DG.Tweening;
using Modules.Core.Modules.ProfileService;
using Modules.Core.Modules.Scripts.Audio;
using Modules.Curve;
using Modules.Haptic;
using UnityEngine;
using Zenject;
using Logger = GameCore.Utils.Logger;
using Vector3 = UnityEngine.Vector3;

namespace Content.Scripts.BaseCharacters.Player
{
    public class PlayerController : BaseCharacterController
    {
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

        public Transform CameraPoint => m_cameraPoint;

        public ParticleSystemForceField CoinsForceField => m_coinsForceField;

        public BaseItemController PlayerItem => m_currentItem;
        
        private PlayerVisibilityState m_visibilityState;
        private Transform m_startRoot;
        private BaseItemController m_currentItem;
        private ContinuousVibrationUtility m_vibrationUtility;
        private float m_startHeight;
        private bool m_inItem;
        private bool m_hasKey;

        [Inject] private IAudioManager m_audioManager;
        
        public override void Awake()
        {
            base.Awake();
            
            m_playerHealthController.PlayerDead += OnPlayerDead;
            MakeVisible();
        }

        public void MakeVisible()
        {
            m_visibilityState = PlayerVisibilityState.GameVisible;
            ActivateItemRoot(!m_inItem);
        }

        public void MakeInvisible()
        {
            m_visibilityState = PlayerVisibilityState.GameInvisible;
            ActivateItemRoot(false);
        }

        private void DeathLogic()
        {
            m_inputController.DisableInput();
        }

        public void DamagePlayer(int damage = 1, string damageSource = "")
        {
            m_animatorStateController.SetState(PlayerAnimationStates.Hit, PlayerAnimationPriorities.Hit);
            m_playerHealthController.RemoveHealth(damage, damageSource);
        }

        public void OnPlayerDead(string damageSource)
        {
            m_rigidbody.linearVelocity = Vector3.zero;
            
            m_animatorStateController.SetState(
                PlayerAnimationStates.Death,
                PlayerAnimationPriorities.Death);
            
            m_moveController.SetState(MoveControllerState.Idle);
        }

        private void Update()
        {
            if (m_playerHealthController.HasHealth == false)
                return;
            
            m_moveController.IsNotInputting = !m_inputController.IsPlayerInputting;
            m_moveController.Move();
        }
        
        private void OnTriggerEnter(Collider other)
        {
            if (!other.TryGetComponent(out BaseItemController item))
                return;

            if (item == m_currentItem)
                return;

            m_currentItem = item;
            StartCoroutine(PlayEnterItemLogic(item));
        }

        private IEnumerator PlayEnterItemLogic(BaseItemController itemController)
        {
            yield return new WaitForSeconds(m_vfxSettings.EnterDelay);
            
            m_vibrationUtility.Play();
            
            yield return new WaitForSeconds(
                m_vfxSettings.EnterDuration - m_vfxSettings.EnterMovePlayerDuration);
            
            ActivateItemRoot(false);
            
            m_mainRoot.DOMove(itemController.transform.position,
                    m_vfxSettings.EnterMovePlayerDuration)
                .SetEase(Ease.OutCubic);
            
            itemController.StartItemLogic();
            m_inItem = true;
        }

        private IEnumerator PlayItemExitLogic(Vector3 exitPos)
        {
            yield return new WaitForSeconds(m_vfxSettings.ExitDelay);
            
            m_vibrationUtility.Stop();
            
            yield return new WaitForSeconds(
                m_vfxSettings.ExitDuration - m_vfxSettings.ExitMovePlayerDuration);
            
            m_mainRoot.position = exitPos;
            m_mainRoot.rotation = Quaternion.identity;
            ActivateItemRoot(true);
        }

        private void OnItemExit(Vector3 exitPos)
        {
            m_inItem = false;
            m_currentItem = null;
            StartCoroutine(PlayItemExitLogic(exitPos));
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
            m_vibrationUtility?.Stop();
            m_vibrationUtility = null;
            base.OnDestroy();
        }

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
