/*
 * The core command dispatcher that CoreInstaller binds; no code sends it commands.
 */
namespace Raldetra.Core.Commands
{
    public interface ICommandDispatcher
    {
    }

    public class CommandDispatcher : ICommandDispatcher
    {
    }
}
