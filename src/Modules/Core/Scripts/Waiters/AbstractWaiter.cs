/*
 * Base class for ordered startup waiters. GetWaiter wraps the subclass's Execute in an
 * ActionCommand built by the injected factory. The subclass reports its outcome by calling
 * Complete, which forwards the result to the command's callback. Order lets waiters be sorted so
 * they run in sequence.
 */
using System;
using Raldetra.Core.Commands;
using Raldetra.Core.Commands.custom;
using Raldetra.Core.Interfaces;
using UnityEngine;
using Zenject;

namespace Modules.Core.Scripts.Waiters
{
    public abstract class AbstractWaiter : IWaiter, IOrder
    {
        [Inject] private ActionCommand.Factory m_commandFactory;
        private Action<bool> m_completedCallback;
        private bool m_completed;
        private bool m_result;
        private IDisposable m_waitResult;
        public abstract int Order { get; }

        public AbstractCommand GetWaiter()
        {
            return m_commandFactory.Create(Execute);
        }

        private void Execute(Action<bool> callback)
        {
            // Before the subclass starts, any wait left from an earlier run is disposed and the
            // completion state is reset, so a rerun begins fresh with the new callback.
            m_waitResult?.Dispose();
            m_completed = false;
            m_completedCallback = callback;
            Execute();
        }

        protected abstract void Execute();
        
        /// <summary>
        /// Each call invokes the stored callback. If a subclass never calls this, the command never
        /// reports completion.
        /// </summary>
        protected void Complete(bool result)
        {
            m_result = result;
            m_completed = true;
            Debug.Log($"{GetType().Name} complete: {result}");
            m_completedCallback?.Invoke(result);
        }
    }
}
