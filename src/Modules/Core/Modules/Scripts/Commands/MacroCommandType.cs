/*
 * Chooses whether a macro command runs its parts in sequence or in parallel; Sequence is 0 and the
 * default.
 */
using Il2CppDummyDll;
namespace Modules.Core.Modules.Scripts.Commands
{
	[Token(Token = "0x2000006")]
	public enum MacroCommandType
	{
		[Token(Token = "0x4000006")]
		Sequence,
		[Token(Token = "0x4000007")]
		Parallel
	}
}
