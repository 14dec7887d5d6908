/*
 * Hides one module and can chain further module shows after it, all run as one sequence command.
 * Queuing shows with AndShowModule before execution builds the sequence as hide, an active-module
 * check, then each show; Start then runs it directly. Without queued shows, Start first waits on
 * the loading awaiter and only then builds and runs the hide steps. Either way the operation
 * completes with the sequence's result.
 */
using System;
using System.Linq;
using Raldetra.Core.Commands.custom;
using Modules.Core.Modules.Scripts.Commands;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.UI;
using Zenject;
using AbstractArgs = Modules.Core.Modules.Scripts.ReworkModules.BaseModule.AbstractArgs;

namespace Raldetra.Modules.Core.Modules.ReworkModules.Operations
{
    // ReSharper disable once InconsistentNaming
    public class HideModuleOperation : ModuleOperation
    {
        /// <summary>
        /// Stays null until a show is queued or Start runs; whether it is set tells Start which
        /// path to take.
        /// </summary>
        private SequenceCommand m_sequenceCommand;

        private readonly Module m_hideModule;
        private readonly SequenceCommand.Factory m_sequenceCommandFactory;
        private readonly ShowModuleOperation.Factory m_showModuleOperationFactory;
        private readonly ActionCommand.Factory m_actionCommandFactory;
        private readonly ModulesController m_modulesController;
        private readonly UILoadingAwaiter m_uiLoadingAwaiter;
        private readonly UIManager m_uiManager;

        public HideModuleOperation(Module hideModule, SequenceCommand.Factory sequenceCommandFactory,
            ShowModuleOperation.Factory showModuleOperationFactory, ActionCommand.Factory actionCommandFactory,
            ModulesController modulesController, UILoadingAwaiter uiLoadingAwaiter, UIManager uiManager)
        {
            m_hideModule = hideModule;
            m_sequenceCommandFactory = sequenceCommandFactory;
            m_showModuleOperationFactory = showModuleOperationFactory;
            m_actionCommandFactory = actionCommandFactory;
            m_modulesController = modulesController;
            m_uiLoadingAwaiter = uiLoadingAwaiter;
            m_uiManager = uiManager;
        }

        /// <summary>
        /// Returns false and queues nothing when the loader reports the module cannot be shown; the
        /// first accepted call also inserts the hide steps ahead of it, so they appear once.
        /// </summary>
        public bool AndShowModule(string showModuleName, AbstractArgs args = null)
        {
            if (!IsCanShow(showModuleName, args))
                return false;

            if (m_sequenceCommand == null)
            {
                m_sequenceCommand = m_sequenceCommandFactory.Create();
                AddHideModuleCommand();
            }

            m_sequenceCommand.Add(m_showModuleOperationFactory.Create(showModuleName, args));
            return true;
        }

        /// <summary>
        /// Shows the panel immediately through the UI manager; it is not added to the sequence, so
        /// it does not wait for the hide.
        /// </summary>
        public void AndShowPanel(string panelGuid, UIPanelData data = null, DiContainer injectContainer = null,
            Action showAction = null, bool showInstance = false)
        {
            m_uiManager.ShowPanel(panelGuid, data, injectContainer, showAction, showInstance);
        }

        private void AddHideModuleCommand()
        {
            m_sequenceCommand.Add(m_modulesController.HideModuleAsync, m_hideModule);

            // Reports true only when no modules remain active after the hide, false otherwise.
            m_sequenceCommand.Add(moduleTask =>
            {
                if (m_modulesController.ActiveModules.Any() == false)
                    moduleTask(true);
                else
                    moduleTask(false);
            });
        }

        /// <summary>
        /// Runs from the loading awaiter's callback, so the hide steps are built and executed only
        /// once that wait ends.
        /// </summary>
        private void OnLoadingVisualShowed()
        {
            AddHideModuleCommand();

            m_sequenceCommand.Completed += OnSequenceCommandCompleted;

            m_sequenceCommand.Execute();
        }

        private void HideModule()
        {
            m_uiLoadingAwaiter.WaitAndHideLoading(OnLoadingVisualShowed);
        }

        protected override void Start()
        {
            // if found next shows;
            if (m_sequenceCommand != null)
            {
                // Subscribing before Execute ensures a sequence that finishes synchronously still
                // reaches OnCompleted.
                m_sequenceCommand.Completed += OnSequenceCommandCompleted;
                m_sequenceCommand.Execute();
                return;
            }

            m_sequenceCommand = m_sequenceCommandFactory.Create();
            HideModule();
        }

        public class Factory : PlaceholderFactory<Module, HideModuleOperation>
        {
        }

        private void OnSequenceCommandCompleted(Raldetra.Core.Commands.ICommand command, bool result)
        {
            OnCompleted(result);
        }
    }
}
