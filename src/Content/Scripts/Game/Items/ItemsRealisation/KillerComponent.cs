/*
 * Kills any enemy whose collider enters this object's trigger and then raises OnEnemyDetect, which
 * FireEvent can also raise directly.
 */
using System;
using Content.Scripts.BaseCharacters.Enemy;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Content.Scripts.Game.Items.ItemsRealisation
{
    public class KillerComponent : MonoBehaviour
    {
        [SerializeField] private bool m_needHaptic;

        public bool NeedHaptic => m_needHaptic;
        
        /// <summary>
        /// Starts as an empty delegate, so raising it with no subscribers does nothing.
        /// </summary>
        public event Action OnEnemyDetect = () => { };
        
        public void FireEvent()
        {
            OnEnemyDetect?.Invoke();
        }

        private void OnTriggerEnter(Collider other)
        {
            var enemy = other.GetComponent<EnemyController>();
            if (enemy == null)
                return;
            enemy.KillEnemy();
            FireEvent();
        }
    }
}
