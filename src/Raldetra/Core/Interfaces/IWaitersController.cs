/*
 * Returns one AbstractCommand as the loader of the waiters.
 */
using Raldetra.Core.Commands;
using Il2CppDummyDll;
namespace Raldetra.Core.Interfaces
{
	[Token(Token = "0x200002D")]
	public interface IWaitersController
	{
		[Token(Token = "0x60000BF")]
		AbstractCommand GetWaitersLoader();

		bool AreReady();
	}
}
