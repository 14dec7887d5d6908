/*
 * Drives a bonus enemy that stands still until the player comes within the detect distance, then
 * chases the player every frame through a NavMeshAgent. Touching the player's trigger plays the
 * kill animation, and its callback runs the death steps. Those steps are guarded by IsAlive. They
 * fire the income, kill-counter and widget signals. Once no bonus enemy in the scene still reports
 * being alive, they also fire the signals that hide the kill-all widget and finish the level. The
 * player is found once in Awake through the enclosing LevelInfo.
 */
using System.Linq;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game;
using Content.Scripts.Signals;
using Raldetra.GameCore.Gameplay;
using UnityEngine;
using UnityEngine.AI;
using Content.Scripts.Game.Items.Interfaces;
using Modules.Core.Modules.Scripts.Audio;
using Zenject;

namespace Content.Scripts.BaseCharacters.Enemy
{
    public class BonusEnemyController : BaseCharacterController, IObjectsPusher
    {
        /// <summary>
        /// Trigger volume that reacts to the player; it is switched off on first contact.
        /// </summary>
        [SerializeField] private Collider m_triggerCollider;
        /// <summary>
        /// Solid collider; it is switched off as soon as a kill starts, so the body stops blocking.
        /// </summary>
        [SerializeField] private Collider m_physicsCollider;
        [SerializeField, Header("Distance where the enemy will start to chase")]
        private float m_detectDistance;
        [SerializeField] private float m_movementSpeed;
        [SerializeField] private float m_rotatioinSpeed;
        [SerializeField] private bool m_drawDetectGizoms;
        [SerializeField, Space] private bool m_needPresetDirection;
        /// <summary>
        /// X and Z parts of a preset direction, which is normalized before use and here only drawn
        /// as a gizmo.
        /// </summary>
        [SerializeField, Range(-1.0f, 1.0f)] private float m_x;
        [SerializeField, Range(-1.0f, 1.0f)] private float m_z;
        [SerializeField] private bool m_drawDirectionGizmos;
        private PlayerController m_playerController;
        private NavMeshAgent m_navMeshAgent;
        private readonly Vector3 m_directionGizmoOffset = new Vector3(0, 1, 0);
        
        [Inject] private IAudioManager m_audioManager;

        public override void Awake()
        {
            base.Awake();
            m_navMeshAgent = GetComponent<NavMeshAgent>();
            // The agent starts off so the enemy stays in place; detection in Update is what turns
            // it on.
            m_navMeshAgent.enabled = false;
            // Needs a LevelInfo ancestor with a PlayerController below it, or Awake throws on the
            // null result.
            m_playerController = GetComponentInParent<LevelInfo>().GetComponentInChildren<PlayerController>();
        }

        public override void OnDeath()
        {
            base.OnDeath();
        }

        private void OnTriggerEnter(Collider other)
        {
            var collidedObject = other.gameObject;
            if (!collidedObject.CompareTag("Player")) 
                return;
            // Disabled before the alive check, so later contacts can never start a second kill,
            // even on a dead enemy.
            m_triggerCollider.enabled = false;
            if(IsAlive)
                KillEnemyInstantly();
        }

        public void KillEnemyInstantly()
        {
            m_physicsCollider.enabled = false;
            // Death animation and death steps wait for the kill animation's callback.
            AnimationController.KillEnemy(() =>
            {
                AnimationController.PlayDeathAnimation(1.8f);
                DeathTask();
            });
        }

        public void KillEnemy()
        {
            m_physicsCollider.enabled = false;
            AnimationController.KillEnemy(() =>
            {
                AnimationController.PlayDeathAnimation(1.8f);
                DeathTask();
            });
        }
        
        private void DeathTask()
        {
            // Only a call made while alive emits the signals, so a repeated kill path does
            // nothing.
            if (!IsAlive) return;
            OnDeathAction();
            OnDeath();
        }

        // The bonus kill's income and count; with the last bonus enemy down the level is won.
        private void OnDeathAction()
        {
            SetCharacterState(CharacterState.Disabled);
            m_navMeshAgent.enabled = false;
            m_signalBus.Fire(new PlayerGetIncome { IncomeType = IncomeType.BonusEnemyDeath });
            m_signalBus.Fire(new SignalForShowKillCounter());
            m_signalBus.Fire(new SignalForEnemyDeadContainBonusLevelWidget());
            // With three bonus enemies, the finish signals fire only on the death after which none
            // reports alive.
            if (FindObjectsOfType<BonusEnemyController>().Any(x => x.IsAlive)) return;
            m_signalBus.Fire(new SignalForHideWidgetKillAll());
            m_signalBus.Fire(new PlayerEnterFinish());
        }

        private void Update()
        {
            if (!IsAlive) return;

            // Enables the agent when in range and never turns it off again, so once spotted the
            // enemy keeps chasing until death.
            IsPlayerWithinRange();

            if(!m_navMeshAgent.enabled)
                return;

            // The destination is refreshed every frame because the player keeps moving.
            m_navMeshAgent.SetDestination(m_playerController.transform.position);
        }

        private void IsPlayerWithinRange()
        {
            var distance = Vector3.Distance(m_playerController.transform.position, transform.position);
            // Inclusive: at exactly m_detectDistance the chase starts.
            if (distance <= m_detectDistance)
            {
                m_navMeshAgent.enabled = true;
            }
        }

        private Vector3 GetNormalizedDirection()
        {
            // Y is zero so the direction stays horizontal; if both parts are 0, Normalize leaves a
            // zero vector and the gizmo line just rises one unit.
            Vector3 newDir = new Vector3(m_x, 0, m_z);
            newDir.Normalize();
            return newDir;
        }

        private void OnDrawGizmos()
        {
            if (m_needPresetDirection && m_drawDirectionGizmos)
            {
                Gizmos.color = UnityEngine.Color.magenta;
                // Drawn from the enemy to a point one unit up and two units along the preset
                // direction.
                Gizmos.DrawLine(transform.position,
                    transform.position + m_directionGizmoOffset + GetNormalizedDirection() * 2.0f);
            }
            if (m_drawDetectGizoms)
            {
                Gizmos.color = UnityEngine.Color.cyan;
                // Shows the detection radius used by IsPlayerWithinRange.
                Gizmos.DrawWireSphere(transform.position, m_detectDistance);
            }
        }
    }
}
