using System.Collections.Generic;
using Raldetra.Core.Commands;

namespace Modules.Core.Modules.Scripts.Commands
{
	// Token: 0x02000009 RID: 9
	public sealed partial class SequenceCommand : MacroCommand
	{
		// Token: 0x06000011 RID: 17 RVA: 0x01BF99B0
		public override void Add(ICommand command)
		{
		}

		// Token: 0x06000012 RID: 18 RVA: 0x01BF9A20
		public override void Execute()
		{
		}

		// Token: 0x06000013 RID: 19 RVA: 0x01BF9C94
		private void OnCommandCompleted(ICommand command, bool result)
		{
		}

		// Token: 0x06000014 RID: 20 RVA: 0x01BF9A24
		private void RunNextCommand()
		{
		}

		// Token: 0x06000015 RID: 21 RVA: 0x01BF9EBC
		public SequenceCommand()
		{
		}

		// Token: 0x04000009 RID: 9
		private readonly Queue<ICommand> _commands = new Queue<ICommand>();
	}
}
