/*
 * Drives the fan's sound, particles and spinning blades. Activate starts all three with the pitch
 * reset to 1, and Deactivate stops them. Both return early when the active state already matches,
 * so repeat calls have no effect. A PlayerChangeSound signal, subscribed in Awake, stops only the
 * audio.
 */
using System;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Content.Scripts.Signals;
using UnityEngine;
using Zenject;

namespace Content.Scripts.Game.Items.ItemsRealisation.Fan
{
    public class FanView : MovableObjectView
    {
        [SerializeField] RotatableObject m_rotatable;
        [SerializeField] ParticleSystem m_vfx;

        [SerializeField] AudioSource m_audioSource;

        [Inject] SignalBus m_signalBus;

        public override void Awake()
        {
            base.Awake();
            m_signalBus.Subscribe<PlayerChangeSound>(MuteFanSounds);
        }

        public override void Activate()
        {
            // Guard keeps a second Activate call from restarting the sound and particles.
            if (IsActive) return;

            base.Activate();
            m_audioSource.pitch = 1;
            PlayFanSounds(true);
            ToggleVFX(true);
            m_rotatable.SetRotatableState(true);
        }

        public override void Deactivate()
        {
            if (IsActive == false) return;

            base.Deactivate();
            m_audioSource.Stop();
            m_rotatable.SetRotatableState(false);
            ToggleVFX(false);
        }

        /// <summary>
        /// Only the audio stops here. Particles, rotation and IsActive are unchanged, so a later
        /// Activate returns early and the sound stays off until the fan is deactivated and
        /// activated again.
        /// </summary>
        private void MuteFanSounds(PlayerChangeSound obj)
        {
            if (m_audioSource != null)
            {
                m_audioSource.Stop();
            }
        }

        public void PlayFanSounds(bool value)
        {
            if (value)
            {
                m_audioSource.Play();
            }
            else
            {
                m_audioSource.Stop();
            }
        }

        private void ToggleVFX(bool value)
        {
            if (value)
                m_vfx.Play();
            else
                m_vfx.Stop();
        }
    }
}
