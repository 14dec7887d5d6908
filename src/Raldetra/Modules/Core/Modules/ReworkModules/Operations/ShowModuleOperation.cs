/*
 * Loads one named module and then, by default, waits for the loading screen to be hidden, running
 * both steps as a sequence command. The first step stores the module from the load callback in a
 * local that the second step reads, so the second step's result reflects whether a module was
 * obtained. Completion is logged as a warning and forwarded as this operation's result.
 */
using System;
using Raldetra.Core.Commands.custom;
using Modules.Core.Modules.Scripts.Commands;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.UI;
using Zenject;
using AbstractArgs = Modules.Core.Modules.Scripts.ReworkModules.BaseModule.AbstractArgs;

namespace Raldetra.Modules.Core.Modules.ReworkModules.Operations
{
    public class ShowModuleOperation : ModuleOperation
    {
        private readonly String m_moduleName;
        private readonly AbstractArgs m_args;
        private readonly UIManager m_uiManager;
        private readonly UILoadingAwaiter m_uiLoadingAwaiter;

        private SequenceCommand m_sequenceCommand;
        private readonly SequenceCommand.Factory m_sequenceCommandFactory;

        private readonly ActionCommand.Factory m_actionCommandFactory;

        /// <summary>
        /// Set true by the constructor; cleared by DontHideLoading, which has effect only if called
        /// before the second step runs, since the flag is read there.
        /// </summary>
        private bool m_hideLoading;

        public ShowModuleOperation(string moduleName, AbstractArgs args, SequenceCommand.Factory sequenceCommandFactory,
            ActionCommand.Factory actionCommandFactory, UIManager uiManager, UILoadingAwaiter uiLoadingAwaiter)
        {
            m_moduleName = moduleName;
            m_args = args;
            m_sequenceCommandFactory = sequenceCommandFactory;
            m_actionCommandFactory = actionCommandFactory;
            m_uiManager = uiManager;
            m_uiLoadingAwaiter = uiLoadingAwaiter;
            Init();
        }

        /// <summary>
        /// Null until Start has built the sequence.
        /// </summary>
        public Raldetra.Core.Commands.ICommand Command => m_sequenceCommand;

        public void DontHideLoading()
        {
            m_hideLoading = false;
        }

        private void Init()
        {
            m_hideLoading = true;
        }

        protected override void Start()
        {
            BaseModule loadedModule = null;

            m_sequenceCommand = m_sequenceCommandFactory.Create();

            m_sequenceCommand.Add(action =>
            {
                LoadModule(m_moduleName, m_args, (result, module) =>
                {
                    loadedModule = module;
                    action(result);
                });
            });

            m_sequenceCommand.Add(action =>
            {
                if (m_hideLoading)
                {
                    m_uiLoadingAwaiter.WaitAndHideLoading(() =>
                    {
                        // Success here means the container returned a module for the name.
                        action(loadedModule != null);
                    });
                }
                else
                {
                    // Without the wait, this step always reports true, even if no module was
                    // loaded.
                    action(true);
                }
            });

            // Subscribed before Execute so a synchronously completing sequence is not missed.
            m_sequenceCommand.Completed += OnSequenceCommandCompleted;

            m_sequenceCommand.Execute();
        }

        private void OnSequenceCommandCompleted(Raldetra.Core.Commands.ICommand command, bool result)
        {
            UnityEngine.Debug.LogWarning($"{nameof(command)}:{command.GetType().Name} {nameof(result)}:{result}");

            OnCompleted(result);
        }

        public class Factory : PlaceholderFactory<string, AbstractArgs, ShowModuleOperation>
        {
        }
    }
}
