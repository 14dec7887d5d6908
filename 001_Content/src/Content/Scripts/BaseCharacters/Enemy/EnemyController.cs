using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Interfaces;
using Core.Scripts.DifficultyManagement;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using Spine.Unity;
using UnityEngine;
using UnityEngine.AI;
using Modules.Core.Modules.Scripts.Audio;
using Zenject;

namespace Content.Scripts.BaseCharacters.Enemy
{
    public class EnemyController : BaseCharacterController, IObjectsPusher
    {
        [SerializeField] private PointsPlayerController m_enemyMovementController;
        [SerializeField] private bool m_needFreezeRotation = false;
        [SerializeField] private Collider m_triggerCollider;
        [SerializeField] private Collider m_physicsCollider;
        private SeekingController m_seekingController;
        private PlayerController m_playerController;

        [Inject] private IAudioManager m_audioManager;

        public override void Awake()
        {
            base.Awake();
            m_seekingController = GetComponent<SeekingController>();
            m_playerController = FindObjectOfType<PlayerController>();
        }

        private void Start()
        {
            m_enemyMovementController.ConfigurePoints();
        }

        private void OnFire()
        {
        }

        private void OnPlayerDetect(bool isDetect)
        {
            if (m_needFreezeRotation)
                FreezeRotation();
        }

        private void PlayerInCloseRange(bool close)
        {
        }

        private void DeathTask()
        {
            OnDeathAction();
            OnDeath();
        }

        public override void OnDeath()
        {
            m_physicsCollider.enabled = false;
            m_seekingController.enabled = false;
            m_enemyMovementController.StopAllCoroutines();
            FreezeRotation();
            base.OnDeath();
            m_animController.PlayDeathAnimation(1.8f);
            transform.DOMoveY(0, 0.5f).SetDelay(0.5f).OnComplete(() =>
            {
                gameObject.SetActive(false);
                DeathTask();
            });
        }

        private void OnTriggerEnter(Collider other)
        {
            var collidedObject = other.gameObject;
            if (!collidedObject.CompareTag("Player")) 
                return;
            m_triggerCollider.enabled = false;
            if (!IsAlive) return;
            StopMovement();
            m_animController.KillEnemy(() =>
            {
                m_triggerCollider.enabled = false;
                m_animController.PlayDeathAnimation(1.8f);
                DeathTask();
            });
        }

        public void StopMovement()
        {
            m_enemyMovementController.KillCoroutine();
            m_enemyMovementController.enabled = false;
        }

        public void DisableTrigger()
        {
            m_triggerCollider.enabled = false;
        }

        public void KillEnemy(float killDelay = 0.0f)
        {
            m_physicsCollider.enabled = false;
            StopMovement();
            DOVirtual.DelayedCall(killDelay, () =>
            {
                m_animController.PlayDeathAnimation(1.8f);
                DeathTask();
            });
        }

        private void Update()
        {
            FreezeRotation();
        }

        private void LateUpdate()
        {
            FreezeRotation();
        }

        private void FreezeRotation()
        {
            if (!m_needFreezeRotation) return;
            var playerTransform = m_playerController.transform;
            var lookPos = playerTransform.position - transform.position;
            lookPos.y = 0;
            var targetRotation = Quaternion.LookRotation(lookPos);
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 100f * Time.deltaTime);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            
        }
    }
}
