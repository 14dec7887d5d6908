using AssetsContent.Scripts.UI.Panels.Shop;
using Content.Scripts.Game;
using Cysharp.Threading.Tasks;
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
        private int m_gamesForShopShow;

        protected override void OnEnter()
        {
        }

        private void OnInterDone()
        {
        }

        protected override void OnExit()
        {
        }

        protected override void OnReturnToMenu()
        {
        }
    }
}
