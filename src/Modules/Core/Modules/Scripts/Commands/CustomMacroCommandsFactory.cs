using Zenject;

namespace Modules.Core.Modules.Scripts.Commands
{
	// Token: 0x02000004 RID: 4
	public sealed class CustomMacroCommandsFactory : IFactory<MacroCommandType, MacroCommand>, IFactory
	{
		public CustomMacroCommandsFactory(SequenceCommand.Factory sequenceCommandFactory, ParallelCommand.Factory parallelCommandFactory)
		{
			_sequenceCommandFactory = sequenceCommandFactory;
			_parallelCommandFactory = parallelCommandFactory;
		}

		// Token: 0x06000008 RID: 8 RVA: 0x01BF51D8
		public MacroCommand Create(MacroCommandType commandType = MacroCommandType.Sequence)
		{
			if (commandType == MacroCommandType.Parallel)
			{
				return _parallelCommandFactory.Create();
			}
			return _sequenceCommandFactory.Create();
		}

		// Token: 0x04000003 RID: 3
		private readonly SequenceCommand.Factory _sequenceCommandFactory;

		// Token: 0x04000004 RID: 4
		private readonly ParallelCommand.Factory _parallelCommandFactory;
	}
}
