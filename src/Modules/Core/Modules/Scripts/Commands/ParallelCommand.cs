/*
 * Starts all added children at once and completes when the last one finishes, with true only if
 * every child reported true; with no children it completes at once with true.
 */
using System.Collections.Generic;
using Raldetra.Core.Commands;
using Zenject;

namespace Modules.Core.Modules.Scripts.Commands
{
	public sealed partial class ParallelCommand : MacroCommand
	{
		public override void Add(ICommand command)
		{
			_commands.Add(command);
		}

		public override void Execute()
		{
			// The counter is set before any child starts, so children that complete synchronously
			// still count down from the full total.
			_pending = _commands.Count;
			if (_pending == 0)
			{
				OnCompleted(true);
				return;
			}
			foreach (ICommand command in _commands.ToArray())
			{
				command.Completed += OnCommandCompleted;
				command.Execute();
			}
		}

		private void OnCommandCompleted(ICommand command, bool result)
		{
			command.Completed -= OnCommandCompleted;
			_result &= result;
			_pending--;
			if (_pending == 0)
			{
				OnCompleted(_result);
			}
		}

		public ParallelCommand()
		{
		}

		private readonly List<ICommand> _commands = new List<ICommand>();

		private int _pending;

		private bool _result = true;

		public class Factory : PlaceholderFactory<ParallelCommand>
		{
		}
	}
}
