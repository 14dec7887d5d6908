using System.Collections.Generic;
using Raldetra.Core.Commands;
using Zenject;

namespace Modules.Core.Modules.Scripts.Commands
{
	// Token: 0x02000007 RID: 7
	public sealed partial class ParallelCommand : MacroCommand
	{
		// Token: 0x0600000B RID: 11 RVA: 0x01BF91D4
		public override void Add(ICommand command)
		{
			_commands.Add(command);
		}

		// Token: 0x0600000C RID: 12 RVA: 0x01BF9244
		public override void Execute()
		{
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

		// Token: 0x0600000D RID: 13 RVA: 0x01BF9410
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

		// Token: 0x0600000E RID: 14 RVA: 0x01BF96F0
		public ParallelCommand()
		{
		}

		// Token: 0x04000008 RID: 8
		private readonly List<ICommand> _commands = new List<ICommand>();

		private int _pending;

		private bool _result = true;

		public class Factory : PlaceholderFactory<ParallelCommand>
		{
		}
	}
}
