using System.Collections.Generic;
using System.Runtime.InteropServices;
using Raldetra.GameCore.Gameplay;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.Core.Commands;
using Raldetra.ResultScreen.Configs;
using Raldetra.Modules.Core.Modules.ReworkModules.Operations;
using Raldetra.Modules.Core.Ui.Scripts.Signals;
using Modules.Core.Modules.ReworkModules.Signals;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Ui;
using Zenject;

namespace Raldetra.ResultScreen.UI
{
    public class ResultScreenModuleUi : ModuleUiWithArgs<ResultScreenModule, SessionArgs>
    {
        [Inject] private ILevelExit LevelExit { get; }
        [Inject] private ILevelResult LevelResult { get; }
        [Inject] private ResultScreenConfig ResultScreenConfig { get; }
        [Inject] private ModulesController ModulesController { get; }
        [Inject] private SignalBus SignalBus { get; }
        [Inject] private HideLoadingOperation.Factory HideLoadingOperationFactory { get; }

        private Queue<ResultScreenConfig.ResultScreenItem> m_screenQueue;
        private ResultScreenConfig.ResultScreenItem m_currentResultScreenItem;
        private Dictionary<string, string> m_panelsIdsDictionary;
        
        protected override void OnInit()
        {
        }

        protected override void OnShow()
        {
        }

        protected override void OnHide()
        {
        }

        private void OnShowPanel() { }

        private void OnRequestLevelRestart() { }

        private void OnRequestReturnToMenuEvent() { }

        private ModuleOperation ShowNextScreen([Optional] HideModuleOperation hideModuleOperation)
        {
            return null;
        }

        private void OnStartModuleHide(HideModuleSignal hideModuleSignal)
        {
        }

        protected virtual void ShowLosePanel([Optional] HideModuleOperation hideModuleOperation)
        {
        }

        protected virtual void ShowRestartPanel([Optional] HideModuleOperation hideModuleOperation)
        {
        }

        protected virtual void ShowResultPanel([Optional] HideModuleOperation hideModuleOperation)
        {
        }

        private void OnPanelStartHide(StartHidePanelSignal signal) { }

        private void OnUiPanelHide(string panelId) { }
    }
}
