using Raldetra.Core.Commands;

namespace Modules.Core.Modules.Scripts.Commands
{
	// Token: 0x02000005 RID: 5
	public abstract class MacroCommand : AbstractCommand
	{
		// Token: 0x06000009 RID: 9
		public abstract void Add(ICommand command);

		// Token: 0x0600000A RID: 10 RVA: 0x01BF9130
		protected MacroCommand()
		{
		}
	}
}
