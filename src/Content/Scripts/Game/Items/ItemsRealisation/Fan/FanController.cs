/*
 * Keeps the fan's set of affected enemies in step with what the field-of-view component sees while
 * the fan is active. Each update rebuilds the visible set from the current target plus the
 * vicinity targets, then compares it with the tracked list. Transforms that leave get RemoveFan,
 * new ones get AddFan, so each tracked enemy holds exactly one registration. SideForce reports the
 * blow intensity only while active, and breaking the fan kills every enemy still tracked.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Content.Scripts.BaseCharacters.Enemy;
using UnityEngine;
using Raldetra.Content.Utils;

namespace Content.Scripts.Game.Items.ItemsRealisation.Fan
{
    public class FanController : MovableObjectController
    {
        [SerializeField] float m_blowIntensity;

        [SerializeField] FieldOfViewController fieldOfViewController;
        [SerializeField] FanData m_fanData;

        /// <summary>
        /// Enemies that have received AddFan from this fan and no RemoveFan since; CheckEnemies is
        /// the only place that adds or removes entries.
        /// </summary>
        List<Transform> enemies = new List<Transform>();

        /// <summary>
        /// Readers get zero while the fan is inactive, so an idle fan exerts no push.
        /// </summary>
        public float SideForce => IsActive ? m_blowIntensity : 0;
        public FanData FanData => m_fanData;

        public override void OnPlayerEnter(PlayerController player)
        {
            base.OnPlayerEnter(player);
        }

        protected override void OnPlayerExit(PlayerController player)
        {
            base.OnPlayerExit(player);
        }

        public override void BaseBreakLogic()
        {
            base.BaseBreakLogic();
            // Only enemies tracked at the moment of breaking are killed.
            foreach (var enemy in enemies)
            {
                enemy.GetComponent<EnemyController>().KillEnemy();
            }
        }

        public override void Update()
        {
            base.Update();
            
            // The tracked list is refreshed only while active.
            if (IsActive)
                CheckEnemies();
        }

        void CheckEnemies()
        {
            // A set is used because the current target may also appear in TargetsVicinity, and it
            // must be registered only once.
            var visibleEnemies = new HashSet<Transform>();
            if (fieldOfViewController.CurrentTarget != null)
            {
                visibleEnemies.Add(fieldOfViewController.CurrentTarget);
            }
            
            foreach (var enemy in fieldOfViewController.TargetsVicinity)
            {
                visibleEnemies.Add(enemy);
            }

            // Nothing is visible, so every tracked enemy is unregistered and the list emptied in
            // one pass.
            if (visibleEnemies.Count == 0)
            {
                foreach (var enemy in enemies)
                {
                        enemy.GetComponent<IFanInteractable>()?.RemoveFan(this);
                }
                enemies.Clear();
                
                return;
            }
            // Iterates over a copy because enemies.Remove runs inside the loop; changing a list
            // during its own foreach throws.
            foreach (var enemy in new List<Transform>(enemies))
            {
                var fanInteractable = enemy.GetComponent<IFanInteractable>();
                if (visibleEnemies.Contains(enemy) == false)
                {
                    fanInteractable?.RemoveFan(this);
                    enemies.Remove(enemy);
                }
                else
                {
                    // Removing already-tracked enemies leaves only new arrivals in the set. For
                    // example, tracked {A,B} and visible {B,C} gives A removed, B kept, and only C
                    // added.
                    visibleEnemies.Remove(enemy);
                }
            }
            
            foreach (var enemy in visibleEnemies)
            {
                enemies.Add(enemy);
                enemy.GetComponent<IFanInteractable>()?.AddFan(this);
            }
        }
    }
}
