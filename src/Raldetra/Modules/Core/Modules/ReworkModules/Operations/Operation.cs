/*
 * Base for operations run as commands: Execute only forwards to the subclass's Start.
 */
using Raldetra.Core.Commands;

namespace Raldetra.Modules.Core.Modules.ReworkModules.Operations
{
    public abstract class Operation : AbstractCommand
    {
        public override void Execute()
        {
            Start();
        }

        protected abstract void Start();
    }
}
