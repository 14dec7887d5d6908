using System;
using System.Collections.Generic;
using Raldetra.Core.Commands;
using Raldetra.Core.Commands.custom;
using Zenject;

namespace Modules.Core.Modules.Scripts.Commands
{
	// Token: 0x02000009 RID: 9
	public sealed partial class SequenceCommand : MacroCommand
	{
		// Token: 0x06000011 RID: 17 RVA: 0x01BF99B0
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
			Add(new ActionCommand(callback => action(argument, callback)));
		}

		// Token: 0x06000012 RID: 18 RVA: 0x01BF9A20
		public override void Execute()
		{
			RunNextCommand();
		}

		// Token: 0x06000013 RID: 19 RVA: 0x01BF9C94
		private void OnCommandCompleted(ICommand command, bool result)
		{
			command.Completed -= OnCommandCompleted;
			_result &= result;
			RunNextCommand();
		}

		// Token: 0x06000014 RID: 20 RVA: 0x01BF9A24
		private void RunNextCommand()
		{
			if (_commands.Count == 0)
			{
				OnCompleted(_result);
				return;
			}
			ICommand command = _commands.Dequeue();
			command.Completed += OnCommandCompleted;
			command.Execute();
		}

		// Token: 0x06000015 RID: 21 RVA: 0x01BF9EBC
		public SequenceCommand()
		{
		}

		// Token: 0x04000009 RID: 9
		private readonly Queue<ICommand> _commands = new Queue<ICommand>();

		private bool _result = true;

		public class Factory : PlaceholderFactory<SequenceCommand>
		{
		}
	}
}
