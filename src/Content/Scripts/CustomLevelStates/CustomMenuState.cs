/*
 * Shows the menu panel on entry and, at most once per state instance, the ad banner when the
 * config enables it and the player has reached the configured level; on exit it pre-closes UI
 * windows before the base exit runs.
 */
using Content.Scripts;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Gameplay.States;
using Raldetra.GameCore.Model;
using Raldetra.GameCore.UI;
using Raldetra.GameCore.UI.Data;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using UnityEngine;
using Zenject;

namespace Content.Scripts.CustomLevelStates
{
    public class CustomMenuState : BaseGameState
    {
        [Inject] protected UIManager UiManager { get; }
        [Inject] protected IAnalytics Analytics { get; }
        [Inject] protected CustomGameConfig CustomGameConfig { get; }

        [Inject] private IAds m_ads;
        [Inject] private ModulesController m_modulesController;
        [Inject] private SignalBus m_signalBus;
        [Inject] private DiContainer m_container;

        private bool m_loadingTrack;
        private bool m_bannerShowed;

        protected override void OnEnter()
        {
            base.OnEnter();

            UiManager.ShowPanel(UIPanels.MenuPanel, new MenuPanelData(), m_container);

            // With ShowBannerLevel 3, level 2 shows nothing and level 3 shows the banner;
            // m_bannerShowed then blocks any later banner call from this instance.
            if (!m_bannerShowed && CustomGameConfig.DisplayBanner && User.Data.CurrentLevelNumber >= CustomGameConfig.ShowBannerLevel)
            {
                m_ads.DisplayBanner();
                m_bannerShowed = true;
            }
        }

        protected override void OnStateComplete()
        {
            base.OnStateComplete();
        }

        protected override void OnExit()
        {
            UiManager.PreCloseWindows();

            base.OnExit();
        }
    }
}
