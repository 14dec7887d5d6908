/*
 * Runs the result screen as a queue of steps taken from config according to win or defeat, where
 * each step is either a UI panel or another module. OnShow builds the queue and shows the first
 * step, and the next step follows when a panel this class opened starts hiding. A module step, or
 * the end of the queue, closes this module; the hide signal then chains that module and any module
 * steps right after it onto the hide operation. Replay and return-to-menu requests go to the level
 * result and level exit services.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Raldetra.GameCore.Gameplay;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.Core.Commands;
using Raldetra.ResultScreen.Configs;
using Raldetra.ResultScreen.Signals;
using Raldetra.ResultScreen.UI.Data;
using Raldetra.Modules.Core.Modules.ReworkModules.Operations;
using Raldetra.Modules.Core.Ui.Scripts.Signals;
using Modules.Core.Modules.ReworkModules.Signals;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Ui;
using Modules.Core.Modules.Scripts.UI.Panels.Data;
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
        /// <summary>
        /// Used as a set of the panel ids this class has shown, and only hides of these ids move
        /// the queue forward.
        /// </summary>
        private Dictionary<string, string> m_panelsIdsDictionary;
        
        protected override void OnInit()
        {
            base.OnInit();
            SignalBus.Subscribe<HideModuleSignal>(OnStartModuleHide);
            SignalBus.Subscribe<StartHidePanelSignal>(OnPanelStartHide);
            SignalBus.Subscribe<ReplaySignal>(OnRequestLevelRestart);
        }

        protected override void OnShow()
        {
            // Keeps config order and filters by outcome: with items A (win only), B (defeat only)
            // and C (both), a win queues A then C.
            m_screenQueue = new Queue<ResultScreenConfig.ResultScreenItem>(
                ResultScreenConfig.ResultScreenItems.Where(item => Args.IsWin ? item.m_onWin : item.m_onDefeat));
            m_panelsIdsDictionary = new Dictionary<string, string>();
            HideLoadingOperationFactory.Create().Execute();
            ShowNextScreen();
        }

        protected override void OnHide()
        {
            // With no current item, later panel-hide signals and hide signals do nothing for this
            // session.
            m_screenQueue.Clear();
            m_currentResultScreenItem = null;
        }

        private void OnShowPanel() { }

        private void OnRequestLevelRestart() => LevelResult.OnLevelRestart();

        private void OnRequestReturnToMenuEvent() => LevelExit.OnReturnToMenu();

        // Shows the next screen of the queue: a panel at once; a module, or the end of the queue, by
        // hiding this module (its hide operation then shows the queued modules).
        private ModuleOperation ShowNextScreen([Optional] HideModuleOperation hideModuleOperation)
        {
            m_currentResultScreenItem = m_screenQueue.Count > 0 ? m_screenQueue.Dequeue() : null;
            // An exhausted queue (null item) and a module item both lead to closing or chaining,
            // and only panel items continue below.
            if (m_currentResultScreenItem == null || string.IsNullOrEmpty(m_currentResultScreenItem.m_moduleName) == false)
            {
                // Without an operation this module is closed and the module step stays current for
                // OnStartModuleHide; with one, the module is chained onto it.
                if (hideModuleOperation == null)
                    Module.Close();
                else if (m_currentResultScreenItem != null)
                    hideModuleOperation.AndShowModule(m_currentResultScreenItem.m_moduleName, Args);
                return hideModuleOperation;
            }

            var panelId = m_currentResultScreenItem.m_panelReference.PanelId;
            // Every panel other than the result panel is shown as the lose or restart panel,
            // chosen by the config flag and not by the queued id.
            if (panelId == UIPanels.ResultPanel)
                ShowResultPanel(hideModuleOperation);
            else if (ResultScreenConfig.ShowLosePanelOnLose)
                ShowLosePanel(hideModuleOperation);
            else
                ShowRestartPanel(hideModuleOperation);
            return hideModuleOperation;
        }

        private void OnStartModuleHide(HideModuleSignal hideModuleSignal)
        {
            // Reacts only to this module's own hide while a step is pending, so nothing is chained
            // once the queue has run out.
            if (hideModuleSignal.ModuleName != Module.TypeName || m_currentResultScreenItem == null)
                return;

            hideModuleSignal.Operation.AndShowModule(m_currentResultScreenItem.m_moduleName, Args);
            // ShowNextScreen dequeues and chains each following module step, and the loop stops at
            // the first panel step or an empty queue.
            while (m_screenQueue.Count > 0 && string.IsNullOrEmpty(m_screenQueue.Peek().m_moduleName) == false)
                ShowNextScreen(hideModuleSignal.Operation);
            m_currentResultScreenItem = null;
        }

        protected virtual void ShowLosePanel([Optional] HideModuleOperation hideModuleOperation)
        {
            var data = Args.GetWidgetArgs<LosePanelData>();
            data.EventReturnToMenu = OnRequestReturnToMenuEvent;
            ShowPanel(UIPanels.LosePanel, data, hideModuleOperation);
        }

        protected virtual void ShowRestartPanel([Optional] HideModuleOperation hideModuleOperation)
        {
            var data = Args.GetWidgetArgs<LosePanelData>();
            data.EventReturnToMenu = OnRequestReturnToMenuEvent;
            ShowPanel(UIPanels.RestartPanel, data, hideModuleOperation);
        }

        protected virtual void ShowResultPanel([Optional] HideModuleOperation hideModuleOperation)
        {
            ShowPanel(UIPanels.ResultPanel, new ModuleWithArgsUiPanelData<ResultScreenModule, SessionArgs> { Module = Module, Args = Args },
                hideModuleOperation);
        }

        private void ShowPanel(string panelId, UIPanelData data, HideModuleOperation hideModuleOperation)
        {
            // Assigning by key rather than calling Add lets the same panel id be shown again
            // without throwing.
            m_panelsIdsDictionary[panelId] = panelId;
            if (hideModuleOperation == null)
                UiManager.ShowPanel(panelId, data, Container, OnShowPanel);
            else
                hideModuleOperation.AndShowPanel(panelId, data, Container, OnShowPanel);
        }

        private void OnPanelStartHide(StartHidePanelSignal signal) => OnUiPanelHide(signal.PanelId);

        private void OnUiPanelHide(string panelId)
        {
            // Remove succeeds once per show, so a panel hide moves the queue forward at most once,
            // and hides of panels not in the set are ignored.
            if (m_currentResultScreenItem != null && m_panelsIdsDictionary.Remove(panelId))
                ShowNextScreen();
        }
    }
}
