using System;
using Content.Configs;
using Content.Scripts.Enemy;
using Content.Scripts.Signals;
using Cysharp.Threading.Tasks;
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Gameplay.Interfaces;
using Zenject;

namespace Content.Scripts.Game
{
    public class LevelController : IInitializable, IDisposable
    {
        [Inject] private ILevelResult m_LevelResult;
        [Inject] private SignalBus m_SignalBus;
        [Inject] private PlayerHealthConfig m_playerHealthConfig;
        [Inject] private IAnalytics m_Analytics;
        [Inject] protected UIManager m_uiManager;

        private bool m_isWin = false;
        private bool m_needToBlockStartInput;
        private int m_currentPlayerHealth;
        private int m_bonusEnemyDeadCount;
        private int m_playedGames;
        private int m_lastOpenShopGame;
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
        }

        private void OnBonusEnemyDead()
        {
            m_bonusEnemyDeadCount++;
        }

        private void OnPlayerInteractWithItem(PlayerInteractWithItem obj)
        {
            m_lastItemName = obj.Item.ItemName;
        }

        public void OnShopOpen()
        {
        }

        public void ResetStartInputBlock()
        {
        }

        private void ResetValues()
        {
        }

        private void OnLevelStart(LevelStart obj)
        {
        }

        private void OnChangePlayerHealth(ChangePlayerHealthValue obj)
        {
        }

        private void OnPlayerExitItem(PlayerExitItem obj)
        {
        }

        private void OnPlayerEnterItem(PlayerEnterItem obj)
        {
        }

        private void OnPlayerFinish()
        {
        }

        private void OnPlayerDead(PlayerDead obj)
        {
        }

        public void Dispose()
        {
        }
    }
}
