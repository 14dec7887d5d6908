/*
 * Exposes a read-only integer that implementers use as their sort position.
 */
using Il2CppDummyDll;
namespace Raldetra.Core.Interfaces
{
	[Token(Token = "0x200002B")]
	public interface IOrder
	{
		[Token(Token = "0x1700001F")]
		int Order
		{
			[Token(Token = "0x60000BD")]
			get;
		}
	}
}
