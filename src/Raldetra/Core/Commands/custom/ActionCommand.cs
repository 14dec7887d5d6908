/*
 * Turns a delegate into a command, which completes when the delegate calls the callback it is
 * given.
 */
using System;
using Zenject;

namespace Raldetra.Core.Commands.custom {
    public class ActionCommand : AbstractCommand {
        private readonly Action<Action<bool>> m_action;
        public ActionCommand(Action<Action<bool>> action) {
            m_action = action;
        }

        public override void Execute() {
            // Passes OnCompleted as that callback, so the delegate's result reaches the Completed
            // subscribers.
            m_action(OnCompleted);
        }

        public class Factory : PlaceholderFactory<Action<Action<bool>>, ActionCommand> {
        }
    }
}
