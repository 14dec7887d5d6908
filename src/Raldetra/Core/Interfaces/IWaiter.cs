/*
 * Adds to IOrder a method that returns an AbstractCommand.
 */
using Raldetra.Core.Commands;
using Il2CppDummyDll;
namespace Raldetra.Core.Interfaces
{
	[Token(Token = "0x200002C")]
	public interface IWaiter : IOrder
	{
		[Token(Token = "0x60000BE")]
		AbstractCommand GetWaiter();
	}
}
