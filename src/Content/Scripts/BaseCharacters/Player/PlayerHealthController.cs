/*
 * Keeps the player's health as an integer, firing ChangePlayerHealthValue with the new total and
 * the change on every write. Whenever a change leaves health at zero or below, it reports death
 * through both a C# event and a PlayerDead signal. The starting value comes from config on Awake,
 * and the invincible flag blocks RemoveHealth but not Kill.
 */
using System;
using Content.Configs;
using Content.Scripts.Signals;
using Zenject;
using UnityEngine;

namespace Content.Scripts.BaseCharacters.Player
{
    public class PlayerHealthController : MonoBehaviour
    {
        public event Action<string> PlayerDead;

        [SerializeField] private bool m_invincible;
        
        [Inject] private PlayerHealthConfig m_playerHealthConfig;
        
        public bool HasHealth => Health > 0;
        
        private string m_damageSource;
        private int m_health;

        [Inject] private SignalBus m_signalBus;
        
        private int Health
        {
            get => m_health;

            set
            {
                // Example: going from 3 to 2 fires HealthCount 2 with ChangeValue -1; writing the
                // same value still fires with ChangeValue 0.
                var changeValue = value - m_health;
                m_health = value;
                m_signalBus.Fire(new ChangePlayerHealthValue { HealthCount = m_health, ChangeValue = changeValue });
            }
        }
        
        private void Awake()
        {
            Health = m_playerHealthConfig.StartHealthCount;
        }

        public void AddHealth(int count = 1)
        {
            Health += count;
            CheckHealth();
        }

        public void RemoveHealth(int count = 1, string damageSource = "")
        {
            if (m_invincible)
                return;
            
            Health -= count;
            // The source is stored before CheckHealth so a death caused here reports it; Kill and
            // AddHealth report whatever source was stored last.
            m_damageSource = damageSource;

            CheckHealth();
        }

        public void Kill()
        {
            Health = 0;
            CheckHealth();
        }

        private void CheckHealth()
        {
            // Health is not clamped, so it can go negative, and each later change that leaves it
            // at or below zero raises death again.
            if (Health <= 0)
            {
                PlayerDead?.Invoke(m_damageSource);
                m_signalBus.Fire(new Signals.PlayerDead { DamageSource = m_damageSource });
            }
        }
    }
}
