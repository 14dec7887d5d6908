/*
 * Exposes a read-only integer that implementers use as their sort position.
 */
namespace Raldetra.Core.Interfaces
{
	public interface IOrder
	{
		int Order
		{
			get;
		}
	}
}
