/*
 * Tracks the current level and the session from SignalBus events: Initialize subscribes to them
 * and Dispose unsubscribes. Each LevelStart clears the per-level values and bumps the played-games
 * count, while item, health and income events update those values during play. Finish and death
 * signals record their data, then hand off to ILevelResult; the level end states read the stored
 * values afterwards.
 */
using System;
using System.Collections.Generic;
using Content.Configs;
using Content.Scripts.Signals;
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Gameplay.Interfaces;
using Zenject;

namespace Content.Scripts.Game
{
    public class LevelController : IInitializable, IDisposable
    {
        /// <summary>
        /// Resolved on the first access to Value, which happens on the first finish or death.
        /// </summary>
        [Inject] private LazyInject<ILevelResult> m_LevelResult;
        [Inject] private SignalBus m_SignalBus;
        [Inject] private PlayerHealthConfig m_playerHealthConfig;
        [Inject] private IAnalytics m_Analytics;
        [Inject] protected UIManager m_uiManager;

        private bool m_isWin = false;
        private bool m_needToBlockStartInput;
        private int m_currentPlayerHealth;
        private int m_bonusEnemyDeadCount;
        /// <summary>
        /// m_playedGames and m_lastOpenShopGame span levels and are not touched by ResetValues;
        /// their difference decides when InterstitialState opens the shop.
        /// </summary>
        private int m_playedGames;
        private int m_lastOpenShopGame;
        /// <summary>
        /// Overwritten by whichever item enter, exit or interaction came last; empty until one of
        /// them arrives in the level.
        /// </summary>
        private string m_lastItemName;
        private string m_deathSourceName;

        public bool IsWin => m_isWin;
        public int PlayerHealth => m_currentPlayerHealth;
        public int PlayedGames => m_playedGames;
        public int BonusEnemyDeadCount => m_bonusEnemyDeadCount;
        public bool NeedToBlockStartInput => m_needToBlockStartInput;
        public int GamesOnLastOpenShop => m_lastOpenShopGame;
        public string LastItemName => m_lastItemName;

        public string DeathSourceName => m_deathSourceName;

        public void Initialize()
        {
            m_SignalBus.Subscribe<LevelStart>(OnLevelStart);
            m_SignalBus.Subscribe<PlayerDead>(OnPlayerDead);
            m_SignalBus.Subscribe<PlayerEnterFinish>(OnPlayerFinish);
            m_SignalBus.Subscribe<ChangePlayerHealthValue>(OnChangePlayerHealth);
            m_SignalBus.Subscribe<PlayerEnterItem>(OnPlayerEnterItem);
            m_SignalBus.Subscribe<PlayerExitItem>(OnPlayerExitItem);
            m_SignalBus.Subscribe<PlayerInteractWithItem>(OnPlayerInteractWithItem);
            m_SignalBus.Subscribe<PlayerGetIncome>(OnPlayerGetIncome);
        }

        /// <summary>
        /// Only bonus-enemy-death income is counted; other income types are ignored.
        /// </summary>
        private void OnPlayerGetIncome(PlayerGetIncome obj)
        {
            if (obj.IncomeType == IncomeType.BonusEnemyDeath)
                OnBonusEnemyDead();
        }

        private void OnBonusEnemyDead()
        {
            m_bonusEnemyDeadCount++;
        }

        private void OnPlayerInteractWithItem(PlayerInteractWithItem obj)
        {
            m_lastItemName = obj.ItemName;
        }

        public void OnShopOpen()
        {
            m_lastOpenShopGame = m_playedGames;
        }

        public void ResetStartInputBlock()
        {
            m_needToBlockStartInput = false;
        }

        private void ResetValues()
        {
            m_isWin = false;
            m_bonusEnemyDeadCount = 0;
            m_lastItemName = string.Empty;
            m_deathSourceName = string.Empty;
            // Health restarts from the config value each level, then follows
            // ChangePlayerHealthValue signals.
            m_currentPlayerHealth = m_playerHealthConfig.StartHealthCount;
        }

        private void OnLevelStart(LevelStart obj)
        {
            ResetValues();
            // Counted after the reset, so the first level gives 1, and the InterstitialState check
            // includes the level just finished.
            m_playedGames++;
        }

        private void OnChangePlayerHealth(ChangePlayerHealthValue obj)
        {
            m_currentPlayerHealth = obj.HealthCount;
        }

        private void OnPlayerExitItem(PlayerExitItem obj)
        {
            m_lastItemName = obj.ItemName;
        }

        private void OnPlayerEnterItem(PlayerEnterItem obj)
        {
            m_lastItemName = obj.ItemName;
        }

        private void OnPlayerFinish()
        {
            m_isWin = true;
            // Logs the health and last item as they stand at the finish, before the result is
            // reported.
            m_Analytics.CustomEvent("level_finish", new Dictionary<string, object> { { "health", m_currentPlayerHealth }, { "last_item", m_lastItemName } });
            m_LevelResult.Value.OnLevelComplete();
        }

        private void OnPlayerDead(PlayerDead obj)
        {
            // Stored before OnLevelFail so the fail state's analytics can read it through
            // DeathSourceName.
            m_deathSourceName = obj.DamageSource;
            m_LevelResult.Value.OnLevelFail();
        }

        public void Dispose()
        {
            // TryUnsubscribe does not throw for a handler that is not subscribed, so Dispose also
            // works when Initialize never ran.
            m_SignalBus.TryUnsubscribe<LevelStart>(OnLevelStart);
            m_SignalBus.TryUnsubscribe<PlayerDead>(OnPlayerDead);
            m_SignalBus.TryUnsubscribe<PlayerEnterFinish>(OnPlayerFinish);
            m_SignalBus.TryUnsubscribe<ChangePlayerHealthValue>(OnChangePlayerHealth);
            m_SignalBus.TryUnsubscribe<PlayerEnterItem>(OnPlayerEnterItem);
            m_SignalBus.TryUnsubscribe<PlayerExitItem>(OnPlayerExitItem);
            m_SignalBus.TryUnsubscribe<PlayerInteractWithItem>(OnPlayerInteractWithItem);
            m_SignalBus.TryUnsubscribe<PlayerGetIncome>(OnPlayerGetIncome);
        }
    }
}
