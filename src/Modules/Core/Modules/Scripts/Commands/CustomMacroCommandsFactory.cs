/*
 * Builds macro commands from two injected factories: Parallel yields a ParallelCommand, while
 * Sequence and any other enum value yield a SequenceCommand.
 */
using Zenject;

namespace Modules.Core.Modules.Scripts.Commands
{
	public sealed class CustomMacroCommandsFactory : IFactory<MacroCommandType, MacroCommand>, IFactory
	{
		public CustomMacroCommandsFactory(SequenceCommand.Factory sequenceCommandFactory, ParallelCommand.Factory parallelCommandFactory)
		{
			_sequenceCommandFactory = sequenceCommandFactory;
			_parallelCommandFactory = parallelCommandFactory;
		}

		/// <summary>
		/// With no argument the default is Sequence, so callers get a sequential command unless
		/// they ask for Parallel.
		/// </summary>
		public MacroCommand Create(MacroCommandType commandType = MacroCommandType.Sequence)
		{
			if (commandType == MacroCommandType.Parallel)
			{
				return _parallelCommandFactory.Create();
			}
			return _sequenceCommandFactory.Create();
		}

		private readonly SequenceCommand.Factory _sequenceCommandFactory;

		private readonly ParallelCommand.Factory _parallelCommandFactory;
	}
}
