/*
 * Base for one-shot commands that report completion with a success flag to their subscribers.
 */
using System;

namespace Raldetra.Core.Commands {
    public abstract class AbstractCommand : ICommand {
        public bool IsCompleted { get; private set; }
        public event Action<ICommand, bool> Completed;

        protected void OnCompleted(bool result) {
            // Set before raising the event, so handlers already see the command as completed.
            IsCompleted = true;
            Completed?.Invoke(this, result);
        }

        public abstract void Execute();
    }
}
