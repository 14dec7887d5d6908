/*
 * Chooses whether a macro command runs its parts in sequence or in parallel; Sequence is 0 and the
 * default.
 */
namespace Modules.Core.Modules.Scripts.Commands
{
	public enum MacroCommandType
	{
		Sequence,
		Parallel
	}
}
