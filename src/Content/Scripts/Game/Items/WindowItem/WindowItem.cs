/*
 * A window that breaks once and throws an enemy out. On the first trigger entry that passes the
 * checks, it parents an enemy or bonus enemy to itself and tweens it to the fall point, then plays
 * the glass sound after 1.67 seconds. A regular enemy also has its movement stopped. It is
 * destroyed after the sound, and each listed point then tweens to the fall point. Awake first
 * turns the window toward that point.
 */
using System.Collections;
using System.Collections.Generic;
using Content.Scripts.BaseCharacters.Enemy;
using Content.Scripts.BaseCharacters.Player;
using DG.Tweening;
using Game.Scripts.Utils;
using Modules.Core.Modules.Scripts.Audio;
using UnityEngine;
using Zenject;

namespace Content.Scripts.Game.Items.WindowItem
{
    public class WindowItem : BaseComponentOnTrigger
    {
        [SerializeField] private Transform m_fallTrajectory;
        [SerializeField] private List<Transform> m_points;
        [SerializeField] private float m_flyDuration;
        [SerializeField] private float m_deathDelay;

        private PlayerController m_characterController;
        private Transform m_enemyTransform;

        private bool m_isBroken;

        [Inject] private IAudioManager m_audioManager;

        private void Awake()
        {
            // Faces the fall point so children placed relative to the window line up with the
            // throw direction.
            transform.LookAt(m_fallTrajectory.position, Vector3.up);
        }

        private void OnTriggerEnter(Collider other)
        {
            // A true result from CheckTrigger rejects the collider. The flag is set before the
            // component checks, so the first collider to pass breaks the window even if it carries
            // neither enemy component.
            if(CheckTrigger(other) || m_isBroken)
                return;

            m_isBroken = true;
            
            var enemyController = other.gameObject.GetComponent<EnemyController>();
            if (enemyController != null)
            {
                // Both checks run, so an object carrying both components starts both coroutines.
                StartCoroutine(KillEnemy(other, enemyController));
            }

            var bonusEnemyController = other.gameObject.GetComponent<BonusEnemyController>();
            if (bonusEnemyController != null)
                StartCoroutine(KillBonusEnemy(other, bonusEnemyController));
        }

        private IEnumerator KillBonusEnemy(Collider other, BonusEnemyController enemyController)
        {
            m_enemyTransform = other.transform;
            // Parented so the enemy moves with the window while DOMove tweens its world position.
            m_enemyTransform.SetParent(transform);
            m_enemyTransform.DOMove(m_fallTrajectory.position, m_flyDuration);
            
            // The sound waits a fixed 1.67 seconds, whatever m_flyDuration is.
            yield return new WaitForSeconds(1.67f);
            
            m_audioManager.PlaySound("GlassBreaking");
        }
        
        private IEnumerator KillEnemy(Collider other, EnemyController enemyController)
        {
            m_enemyTransform = other.transform;
            m_enemyTransform.SetParent(transform);
            m_enemyTransform.DOMove(m_fallTrajectory.position, m_flyDuration);
            // Movement is stopped so the enemy's own movement does not act on it during the tween.
            enemyController.StopMovement();
            
            yield return new WaitForSeconds(1.67f);
            
            m_audioManager.PlaySound("GlassBreaking");
            
            Destroy(enemyController.gameObject);
            // After the enemy is destroyed, each point tweens to the fall point over 0.55 seconds.
            foreach (var point in m_points)
                point.DOMove(m_fallTrajectory.position, 0.55f);
        }
    }
}
