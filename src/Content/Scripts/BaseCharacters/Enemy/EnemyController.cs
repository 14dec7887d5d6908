/*
 * Controls a patrolling enemy that, while alive, ticks its SeekingController and its point-based
 * movement controller every frame. From Start it listens to the seeking events: Fire shows a
 * muzzle effect and deals 1 damage to the player, and detection can turn the enemy toward the
 * player. Death comes either from the player touching its trigger, after the kill animation, or
 * from KillEnemy after an optional delay. Both paths pass through DeathTask, which is guarded by
 * IsAlive, grants income and then runs OnDeath. OnDeath shuts down colliders, seeking and
 * movement, plays the death animation, sinks the body to y 0 and deactivates it.
 */
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Signals;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using Spine.Unity;
using Raldetra.GameCore.Gameplay;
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

        /// <summary>
        /// Looked up on the movement controller's object on every access; nothing is cached.
        /// </summary>
        public NavMeshAgent NavMeshAgent => m_enemyMovementController.GetComponent<NavMeshAgent>();
        public Animator Animator => AnimationController.Animator;

        public override void Awake()
        {
            base.Awake();
            // A SeekingController must sit on the same object; Start and Update use it without
            // null checks.
            m_seekingController = GetComponent<SeekingController>();
            // The player of this level: a level shown anew wakes while the last one still waits to be destroyed.
            m_playerController = GetComponentInParent<LevelInfo>().GetComponentInChildren<PlayerController>();
        }

        private void Start()
        {
            // Points are set up before the seeking events are hooked, so movement is ready when
            // the first event arrives.
            m_enemyMovementController.ConfigurePoints();
            m_seekingController.PlayerInCloseRange += PlayerInCloseRange;
            m_seekingController.PlayerDetected += OnPlayerDetect;
            m_seekingController.Fire += OnFire;
        }

        private void OnFire()
        {
            VfxController.PlayVfx(VfxType.EnemyFire);
            // Always 1 damage, with this object's name passed along to identify the source.
            m_playerController.DamagePlayer(1, name);
        }

        private void OnPlayerDetect(bool isDetect)
        {
            // Runs for both true and false, so losing the player also turns the enemy toward them.
            if (m_needFreezeRotation)
                FreezeRotation();
        }

        private void PlayerInCloseRange(bool close)
        {
        }

        private void DeathTask()
        {
            if (!IsAlive) return;
            OnDeathAction();
            OnDeath();
        }

        public override void OnDeath()
        {
            // Colliders, seeking and movement coroutines stop before the base death logic, so no
            // shot or step lands mid-death.
            m_physicsCollider.enabled = false;
            m_seekingController.enabled = false;
            m_enemyMovementController.StopAllCoroutines();
            FreezeRotation();
            base.OnDeath();
            AnimationController.PlayDeathAnimation(1.8f);
            // After a 0.5 s delay the body sinks to world y 0 over 0.5 s, then the object is
            // deactivated, not destroyed.
            transform.DOMoveY(0, 0.5f).SetDelay(0.5f).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }

        private void OnTriggerEnter(Collider other)
        {
            var collidedObject = other.gameObject;
            if (!collidedObject.CompareTag("Player")) 
                return;
            m_triggerCollider.enabled = false;
            if (!IsAlive) return;
            // Movement stops at once, before the kill animation finishes.
            StopMovement();
            AnimationController.KillEnemy(() =>
            {
                m_triggerCollider.enabled = false;
                AnimationController.PlayDeathAnimation(1.8f);
                DeathTask();
            });
        }

        public void StopMovement()
        {
            // The movement controller is told about the death first, then disabled, so Tick-driven
            // or enabled-only logic halts too.
            m_enemyMovementController.OnCharacterDeath();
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
            // With the default 0 the death runs on the next tween update, not synchronously.
            DOVirtual.DelayedCall(killDelay, () =>
            {
                AnimationController.PlayDeathAnimation(1.8f);
                DeathTask();
            });
        }

        // The enemy's income for its death.
        private void OnDeathAction()
        {
            SetCharacterState(CharacterState.Disabled);
            m_signalBus.Fire(new PlayerGetIncome { IncomeType = IncomeType.EnemyDeath });
        }

        private void Update()
        {
            // Called before the alive check, so a dead enemy with freezing enabled still faces the
            // player.
            FreezeRotation();
            if (!IsAlive) return;
            m_seekingController.Tick();
            m_enemyMovementController.Tick(transform);
        }

        private void LateUpdate()
        {
            // Repeated after animation has written the rotation, so the facing wins over the
            // animator.
            FreezeRotation();
        }

        private void FreezeRotation()
        {
            if (!m_needFreezeRotation) return;
            var playerTransform = m_playerController.transform;
            var lookPos = playerTransform.position - transform.position;
            // Flattening Y keeps the turn to yaw only.
            lookPos.y = 0;
            var targetRotation = Quaternion.LookRotation(lookPos);
            // Quaternion.Lerp clamps t to 1, so at 60 fps (t about 1.67) the enemy snaps fully to
            // the player each frame; it only eases above 100 fps.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 100f * Time.deltaTime);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            
        }
    }
}
