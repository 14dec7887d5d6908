/*
 * Adds to IOrder a method that returns an AbstractCommand.
 */
using Raldetra.Core.Commands;
namespace Raldetra.Core.Interfaces
{
	public interface IWaiter : IOrder
	{
		AbstractCommand GetWaiter();
	}
}
