/*
 * Shows the shop or an interstitial ad after a level, then completes; the shop is chosen, with no
 * ad, when enough games have passed since it last opened.
 */
using AssetsContent.Scripts.UI.Panels.Shop;
using Content.Scripts.Game;
using Raldetra.Core.Ads;
using Raldetra.GameCore.Gameplay.States;
using Raldetra.GameCore.Model;
using Raldetra.GameCore.UI;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Zenject;


namespace Content.Scripts.CustomLevelStates
{
    public class InterstitialState : BaseGameState
    {
        [Inject] private User m_user;
        [Inject] private IAds m_ads;
        [Inject] private UIManager m_uiManager;
        [Inject] private LevelController m_levelController;
        [Inject] private CustomGameConfig m_customGameConfig;
        [Inject] private ShopModel m_shopModel;
        [UnityEngine.SerializeField] private int m_gamesForShopShow = 3;

        protected override void OnEnter()
        {
            base.OnEnter();

            // PlayedGames already includes the level just played. With the default of 3 and the
            // shop last opened at 4, the shop opens at 7 and OnShopOpen stores 7 as the new mark.
            if (m_levelController.PlayedGames - m_levelController.GamesOnLastOpenShop >= m_gamesForShopShow)
            {
                m_levelController.OnShopOpen();
                m_uiManager.ShowPanel(UIPanels.ShopPanel);
                OnStateComplete();
                return;
            }

            // Subscribing before the show call means the close event cannot be missed; if
            // ShowInterstitial returns false, completion happens immediately.
            m_ads.EventInterstitialAdClosed += OnInterDone;
            if (!m_ads.ShowInterstitial("level_end"))
                OnInterDone();
        }

        private void OnInterDone()
        {
            m_ads.EventInterstitialAdClosed -= OnInterDone;
            OnStateComplete();
        }

        protected override void OnExit()
        {
            // Also unsubscribes here in case the state is left before the ad closes.
            m_ads.EventInterstitialAdClosed -= OnInterDone;
            base.OnExit();
        }

        protected override void OnReturnToMenu()
        {
            base.OnReturnToMenu();
        }
    }
}
