using System;
using System.Collections;
using Content.Scripts.BaseCharacters;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Content.Scripts.Sound;
using Raldetra.Content.Player;
using Raldetra.GameCore.Content.CoreModules.RemoteConfigs;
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

        private bool m_activationDelayExpired = false;

        public event Action OnPlayerEnterStatue;

        public override void Update()
        {
            base.Update();

            if (m_activationDelayExpired && 
                m_playerController != null &&
                m_playerController.AutoMovement.OnlyVerticalInputAvailable == false)
            {
                m_playerController.AutoMovement.OnlyVerticalInputAvailable = true;
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            var obstacle = other.GetComponent<Obstacle>();
            if (obstacle != null)
            {
                obstacle.ActionTime = 5;
            }
        }

        public override void OnPlayerEnter(PlayerController player)
        {
            base.OnPlayerEnter(player);

            OnPlayerEnterStatue?.Invoke();

            //Start interaction sound
            SoundBlock.instance.PlaySoundFx(SoundBlock.instance.statueStart);

            StartCoroutine(ActivateInputDelayed());
        }

        IEnumerator ActivateInputDelayed()
        {
            yield return new WaitForSeconds(m_inputActivationDelay);
            m_activationDelayExpired = true;
        }
    }
}
