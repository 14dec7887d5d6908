/*
 * A unit of work that starts with Execute and raises Completed, passing itself and a bool result.
 */
using System;
namespace Raldetra.Core.Commands
{
	public interface ICommand
	{
		event Action<ICommand, bool> Completed;

		void Execute();
	}
}
