/*
 * Holds a player's profile state and runs a timed bonus. SetBonusTime stores an end time in UTC
 * ticks, and TryStartWaiter pushes whether the bonus is still running into IsBonusTimeActive.
 * RefreshBonusTimeActiveState clears the stored bonus and stops the waiter once the end time has
 * passed. AfterLoad must be called after deserialization to rebuild the waiter and reset the
 * sub-level.
 */
using System.Collections.Generic;
using Modules.Core.Modules.Scripts.Model.Item;
using Newtonsoft.Json;

namespace Modules.Core.Modules.Scripts.Model.User
{
    using System;
    using UniRx;
    using Common;
    using UnityEngine;

    [Serializable]
    public partial class UserModel
    {
        [JsonProperty] private readonly List<IItem> m_items = new List<IItem>();
        [JsonProperty] private readonly List<IItem> m_equippedItems = new List<IItem>();
        private int m_failsCount;

        /// <summary>
        /// JsonProperty lets Newtonsoft serialize this private field, so a running bonus survives
        /// save and load.
        /// </summary>
        [JsonProperty] private BonusTime CurrentTimeBonus;

        #region Bonus impl

        [Serializable]
        public class BonusTime
        {
            [SerializeField] public float AddPercentes;
            /// <summary>
            /// The end moment as DateTime ticks in UTC; zero is read as no bonus.
            /// </summary>
            [SerializeField] public long EndTime;
        }

        private IDisposable m_activeBonusWaiter;
        private readonly BoolReactiveProperty m_isBonusTimeActive = new BoolReactiveProperty(false);
        public BoolReactiveProperty IsBonusTimeActive => m_isBonusTimeActive;

        public int CurrentLevelNumber { get; set; } = 0;
        public IntReactiveProperty CurrentLevelIndex { get; set; } = new IntReactiveProperty(0);
        public IntReactiveProperty CurrentSubLevel { get; set; } = new IntReactiveProperty(0);
        public int AttemptsLevel { get; set; }
        public int AttemptsCount { get; set; }
        public string Id { get; set; }
        public float PlayTime { get; set; }
        public bool FirstBonusTimeReceived { get; set; } = false;
        public bool SoundEnabled { get; set; } = true;
        public bool VibrationEnabled { get; set; } = true;
        /// <summary>
        /// Both return the live lists, so User adds, removes and equips items in place.
        /// </summary>
        public List<IItem> Items => m_items;
        public List<IItem> EquippedItems => m_equippedItems;

        public int FailsCount => m_failsCount;
        public double Coins { get; set; }

        public void AfterLoad()
        {
            TryStartWaiter();
            CurrentSubLevel = new IntReactiveProperty(0);
        }

        /// <summary>
        /// Replaces any previous bonus; for example, a durationSeconds of 300 ends it five minutes
        /// after now.
        /// </summary>
        public void SetBonusTime(float multiplierPercents, float durationSeconds)
        {
            CurrentTimeBonus = new BonusTime()
                { AddPercentes = multiplierPercents, EndTime = DateTime.UtcNow.AddSeconds(durationSeconds).Ticks };
            TryStartWaiter();
        }

        private void TryStartWaiter()
        {
            // Disposing first keeps a single subscription alive.
            m_activeBonusWaiter?.Dispose();
            bool hasBonus = CurrentTimeBonus != null;
            RefreshBonusTimeActiveState(hasBonus ? CurrentTimeBonus.EndTime : 0);
            // The refresh can null an expired bonus, hence the second check.
            if (!hasBonus || CurrentTimeBonus == null)
                return;
            // Re-evaluates when the value changes: EndTime while the bonus runs, then 0 once it has passed.
            m_activeBonusWaiter = Observable.EveryUpdate().Select(_ => GetIsBonusTimeActive() ? CurrentTimeBonus.EndTime : 0)
                .DistinctUntilChanged().Subscribe(RefreshBonusTimeActiveState);
        }

        private void RefreshBonusTimeActiveState(long val)
        {
            DateTime endTime = DateTime.MinValue;
            bool hasBonus = val > 0;
            if (hasBonus)
                endTime = new DateTime(val, DateTimeKind.Utc);
            bool bonusActive = hasBonus && DateTime.UtcNow < endTime;
            if (!bonusActive)
            {
                // Expiry drops the bonus and stops the subscription.
                CurrentTimeBonus = null;
                m_activeBonusWaiter?.Dispose();
            }

            IsBonusTimeActive.Value = bonusActive;
        }

        public bool GetIsBonusTimeActive()
        {
            return CurrentTimeBonus != null && DateTime.UtcNow < new DateTime(CurrentTimeBonus.EndTime, DateTimeKind.Utc);
        }

        public TimeSpan GetBonusTimeLeft()
        {
            DateTime endTime = new DateTime(CurrentTimeBonus.EndTime, DateTimeKind.Utc);
            DateTime now = DateTime.UtcNow;
            return endTime - now;
        }

        public float GetTotalBonusTime(float gameTime)
        {
            float inGameTimeLeft = (float)GetBonusTimeLeft().TotalSeconds;
            if (inGameTimeLeft >= gameTime)
                return 0;
            // InverseLerp clamps to 0..1, so with a gameTime of 60 and 20 left this gives 40.
            return Mathf.InverseLerp(0, gameTime, gameTime - inGameTimeLeft) * gameTime;
        }

        public float GetBonusTime(float gameTime)
        {
            if (CurrentTimeBonus == null)
                return 0;
            float inGameTimeLeft = (float)GetBonusTimeLeft().TotalSeconds;
            if (inGameTimeLeft >= gameTime)
                return gameTime;
            // Clamps the remaining time into 0..gameTime: 20 left of 60 gives 20, and a negative
            // remainder gives 0.
            return Mathf.InverseLerp(0, gameTime, inGameTimeLeft) * gameTime;
        }

        public float GetBonusMultiplier()
        {
            // Never below 1: an AddPercentes of 0.5, or no bonus, yields 1, and 2 yields 2.
            return CurrentTimeBonus != null ? Mathf.Max(1, CurrentTimeBonus.AddPercentes) : 1f;
        }

        #endregion
    }
}
