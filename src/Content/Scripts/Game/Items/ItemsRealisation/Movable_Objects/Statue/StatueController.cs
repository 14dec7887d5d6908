/*
 * Holds back the statue's base per-frame update until m_inputActivationDelay seconds after the
 * player enters. Leaving clears that flag again. Entering also raises OnPlayerEnterStatue and
 * plays the start sound. While active, any collider carrying PointsPlayerController that enters
 * the trigger is pushed away from the statue along m_pushCurve.
 */
using System;
using System.Collections;
using Content.Scripts.BaseCharacters;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Content.Scripts.BaseCharacters.Enemy;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Statue
{
    public class StatueController : MovableObjectController
    {
        [SerializeField] AnimationController m_animationController;
        [SerializeField] float m_inputActivationDelay;
        [SerializeField] Transform statueBase;

        [SerializeField] private AnimationCurve m_pushCurve;
        [SerializeField] private float m_pushForce = 1.0f;
        [SerializeField] private float m_pushDuration = 1f;

        /// <summary>
        /// Gates the whole base Update; set by ActivateInputDelayed and cleared on player exit.
        /// </summary>
        private bool m_activationDelayExpired = false;

        public event Action OnPlayerEnterStatue;

        public override void Update()
        {
            // The entire inherited update is skipped, not just input handling, until the delay
            // expires.
            if (m_activationDelayExpired)
                base.Update();
        }

        private void OnTriggerEnter(Collider other)
        {
            var enemy = other.GetComponent<PointsPlayerController>();
            if (enemy != null && IsActive)
            {
                // Push direction is the normalized vector from statue to collider, scaled by
                // m_pushForce. For example, an offset of (3,0,4) gives (0.6,0,0.8) times the
                // force.
                enemy.PushStatue(m_pushCurve, (other.transform.position - transform.position).normalized * m_pushForce, m_pushDuration);
            }
        }

        public override void OnPlayerEnter(PlayerController player)
        {
            base.OnPlayerEnter(player);

            OnPlayerEnterStatue?.Invoke();

            //Start interaction sound
            m_audioManager.PlaySound("statueStart");

            // Each entry starts its own coroutine; the flag is set by whichever finishes first.
            StartCoroutine(ActivateInputDelayed());
        }

        IEnumerator ActivateInputDelayed()
        {
            yield return new WaitForSeconds(m_inputActivationDelay);
            m_activationDelayExpired = true;
        }

        protected override void OnPlayerExit(PlayerController player)
        {
            base.OnPlayerExit(player);
            m_activationDelayExpired = false;
        }
    }
}
