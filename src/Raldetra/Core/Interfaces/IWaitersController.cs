/*
 * Returns one AbstractCommand as the loader of the waiters.
 */
using Raldetra.Core.Commands;
namespace Raldetra.Core.Interfaces
{
	public interface IWaitersController
	{
		AbstractCommand GetWaitersLoader();

		bool AreReady();
	}
}
