/*
 * When the field of view holds a target and the cannon is ready, it kills that enemy at once and
 * schedules the target's removal after 0.7 s. It then blocks further shots until ResetReady runs
 * 0.7 s later. A second flag, reset by a coroutine after the same delay, keeps the "robotic" sound
 * from stacking.
 */
using System.Collections;
using Raldetra.Content.Utils;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Content.Scripts.Signals;
using UnityEngine;
using Zenject;
using DG.Tweening;
using Content.Scripts.BaseCharacters.Enemy;
using Content.Scripts.BaseCharacters.Player;
using UnityEngine.Serialization;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Cannon
{
    public class CannonController : MovableObjectController
    {
        [SerializeField]
        FieldOfViewController fieldOfViewController;

        /// <summary>
        /// Cooldown flag: false from a kill until ResetReady runs.
        /// </summary>
        private bool isReadyToFly = true;
        private bool m_canPlayMelody = true;

        public override void Update()
        {
            base.Update();
            // Example: a target appears at t=0 and is killed; a new target seen at t=0.3 is
            // ignored until the flag returns at t=0.7.
            if (fieldOfViewController.CurrentTarget != null && isReadyToFly)
            {
                if (m_canPlayMelody == true)
                {
                    m_audioManager.PlaySound("robotic");
                    m_canPlayMelody = false;
                    StartCoroutine(RoboticMelodyPlayback());
                }
                fieldOfViewController.CurrentTarget.GetComponent<EnemyController>().KillEnemy();
                isReadyToFly = false;
                // Removal uses the same 0.7 s delay as the cooldown, so the killed target stays
                // visible until the cannon is ready again.
                fieldOfViewController.DestroyCurrentTarget(0.7f);
                // Invoke finds the method by its string name; nameof keeps that string valid if
                // ResetReady is renamed.
                Invoke(nameof(ResetReady),0.7f);
            }
        }

        private void ResetReady()
        {
            isReadyToFly = true;
        }

        private IEnumerator RoboticMelodyPlayback()
        {
            yield return new WaitForSeconds(0.7f);
            m_canPlayMelody = true;
        }

        public override void BaseBreakLogic()
        {
            base.BaseBreakLogic();
        }

        public override void OnPlayerEnter(PlayerController player)
        {
            base.OnPlayerEnter(player);
        }

        protected override void OnPlayerExit(PlayerController player)
        {
            base.OnPlayerExit(player);
        }
    }
}
