using Content.Scripts;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Gameplay.States;
using Raldetra.GameCore.Gameplay.States.Intro;
using Raldetra.GameCore.Model;
using Raldetra.GameCore.UI;
using Raldetra.GameCore.UI.Panels.Menus;
using Raldetra.LocalNotifications.Model;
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

        private bool m_loadingTrack;
        private bool m_bannerShowed;

        protected override void OnEnter()
        {
        }

        protected override void OnStateComplete()
        {
        }

        protected override void OnExit()
        {
        }
    }
}
