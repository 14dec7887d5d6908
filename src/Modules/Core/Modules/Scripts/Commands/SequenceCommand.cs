/*
 * Runs queued children one at a time, starting each when the previous one completes, and finishes
 * with true only if all reported true; an empty queue finishes at once.
 */
using System;
using System.Collections.Generic;
using Raldetra.Core.Commands;
using Raldetra.Core.Commands.custom;
using Zenject;

namespace Modules.Core.Modules.Scripts.Commands
{
	public sealed partial class SequenceCommand : MacroCommand
	{
		public override void Add(ICommand command)
		{
			_commands.Enqueue(command);
		}

		public void Add(Action<Action<bool>> action)
		{
			Add(new ActionCommand(action));
		}

		public void Add<T>(Action<T, Action<bool>> action, T argument)
		{
			// Wraps the callback so the argument captured here is passed in when the child runs.
			Add(new ActionCommand(callback => action(argument, callback)));
		}

		public override void Execute()
		{
			RunNextCommand();
		}

		private void OnCommandCompleted(ICommand command, bool result)
		{
			command.Completed -= OnCommandCompleted;
			// A false result is only recorded, and the remaining children still run.
			_result &= result;
			RunNextCommand();
		}

		private void RunNextCommand()
		{
			if (_commands.Count == 0)
			{
				OnCompleted(_result);
				return;
			}
			// Dequeuing consumes each child, so the queue is empty once the sequence ends.
			ICommand command = _commands.Dequeue();
			command.Completed += OnCommandCompleted;
			command.Execute();
		}

		public SequenceCommand()
		{
		}

		private readonly Queue<ICommand> _commands = new Queue<ICommand>();

		private bool _result = true;

		public class Factory : PlaceholderFactory<SequenceCommand>
		{
		}
	}
}
