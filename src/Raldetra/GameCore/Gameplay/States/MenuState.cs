/*
 * Shows the menu panel with fresh MenuPanelData and the DI container on entry. On exit it
 * pre-closes UI windows before the base exit notifies the state listener.
 */
using Raldetra.GameCore.UI.Data;
using UnityEngine;
using Zenject;

namespace Raldetra.GameCore.Gameplay.States
{
    public class MenuState : BaseGameState
    {
        [Inject] protected UIManager UiManager { get; }
        [Inject] protected DiContainer Container { get; }

        protected override void OnEnter()
        {
            base.OnEnter();
            
            UiManager.ShowPanel(UIPanels.MenuPanel, new MenuPanelData(), Container);
        }
        
        protected override void OnExit()
        {
            UiManager.PreCloseWindows();
            
            base.OnExit();
        }
    }
}
