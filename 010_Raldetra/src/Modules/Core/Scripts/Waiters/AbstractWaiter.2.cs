/*
 * Base class for waiters that leaves Order and GetWaiter abstract, so each subclass supplies both.
 * Naming IOrder as well adds nothing, since IWaiter already extends it.
 */
using Raldetra.Core.Commands;
using Raldetra.Core.Interfaces;
using Il2CppDummyDll;
namespace Modules.Core.Scripts.Waiters
{
	[Token(Token = "0x2000011")]
	public abstract class AbstractWaiter : IWaiter, IOrder
	{
		public abstract int Order { get; }

		public abstract AbstractCommand GetWaiter();
	}
}
