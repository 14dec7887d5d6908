/*
 * Base for commands that collect child commands through Add before they run.
 */
using Raldetra.Core.Commands;

namespace Modules.Core.Modules.Scripts.Commands
{
	public abstract class MacroCommand : AbstractCommand
	{
		public abstract void Add(ICommand command);

		protected MacroCommand()
		{
		}
	}
}
