using System;
using System.Collections.Generic;
using DG.Tweening;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Raldetra.Content.Character;
using Content.Scripts.Game.Managers;
using Content.Scripts.Game.Items.Core;
using UnityEngine;
using Raldetra.Content.Utils;

namespace Content.Scripts.Game.Items.ItemsRealisation.Fan
{
    public class FanController : MovableObjectController
    {
        [SerializeField] float m_blowIntensity;

        [SerializeField] FieldOfViewController fieldOfViewController;

        List<Transform> enemies = new List<Transform>();

        public float SideForce => animationController.IsMoving ? _currentSpeed : 0;

        public override void OnPlayerEnter(PlayerController player)
        {
            EnemiesManager.OnEnemyStartMovement += OnEnemiesEnemyAction;
            player.Movement.SideForce = () => SideForce;
        }

        protected override void OnPlayerExit(PlayerController player)
        {
            EnemiesManager.OnEnemyStartMovement -= OnEnemiesEnemyAction;
            player.Movement.SideForce = () => 0;
        }

        public override void BaseBreakLogic()
        {
            base.BaseBreakLogic();
            foreach (var enemy in enemies)
            {
                enemy.GetComponent<BaseCharacterController>().TriggerFallDown();
            }
        }

        public override void Update()
        {
            base.Update();
            
            if (IsActive)
                CheckEnemies();
            else
                fieldOfViewController.SetMaxRange((int)m_parameters.maxActionTime / 2);
        }

        void CheckEnemies()
        {
            var hash = new HashSet<Transform>();
            if (fieldOfViewController.CurrentTarget != null)
            {
                hash.Add(fieldOfViewController.CurrentTarget);
            }
            
            foreach (var enemy in fieldOfViewController.TargetsVicinity)
            {
                hash.Add(enemy);
            }

            if (hash.Count == 0)
            {
                foreach (var enemy in enemies)
                {
                        var slowDown = enemy.gameObject.AddComponent<SlowDownCharacter>();
                        slowDown.SlowDown(target: enemy);   
                }
                enemies.Clear();
                
                return;
            }
            foreach (var enemy in new List<Transform>(enemies))
            {
                var slowdowns = enemy.GetComponents<SlowDownCharacter>();
                if (hash.Contains(enemy) == false)
                {
                    foreach (var slowDown in slowdowns)
                    {
                        slowDown.SlowDown(target: enemy);
                    }
                    enemies.Remove(enemy);
                }
                else
                {
                    foreach (var slowDown in slowdowns)
                    {
                        slowDown.SlowUp(target: enemy);
                    }
                }
            }
            
            foreach (var enemy in hash)
            {
                enemies.Add(enemy);
                var slowdown = enemy.gameObject.AddComponent<SlowDownCharacter>();
                slowdown.SlowUp(target: enemy);
            }
        }
    }
}
