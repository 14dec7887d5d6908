/*
 * A menu panel driven by MenuPanelData. Zenject fills its three private fields through injection.
 * OnStartGame reports completion of the current state through IStateComplete, and ShowPanel passes
 * straight to the base panel.
 */
using Raldetra.GameCore.Configs;
using Raldetra.GameCore.UI.Data;
using Raldetra.GameCore.Model;
using DG.Tweening;
using Raldetra.GameCore.Gameplay.Interfaces;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Zenject;
using Modules.Core.Modules.Scripts.ReworkModules;
using ModulesController = Modules.Core.Modules.Scripts.ReworkModules.ModulesController;

namespace Raldetra.GameCore.UI.Panels
{
    public class MenuPanel : UiPanel<MenuPanelData>
    {
        [Inject]
        private IStateComplete m_stateComplete;

        [Inject]
        private ModulesController m_modulesController;
        
        [Inject]
        private GameCoreConfig m_gameCoreConfig;
        
        public override void ShowPanel(bool showInstance = false)
        {
            base.ShowPanel(showInstance);
        }

        public virtual void OnStartGame()
        {
            // Starting the game is signalled only by completing the current state through the
            // injected handler.
            m_stateComplete.OnStateComplete();
        }
    }
}
