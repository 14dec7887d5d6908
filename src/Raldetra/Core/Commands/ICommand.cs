/*
 * A unit of work that starts with Execute and raises Completed, passing itself and a bool result.
 */
using System;
using Il2CppDummyDll;
namespace Raldetra.Core.Commands
{
	[Token(Token = "0x2000038")]
	public interface ICommand
	{
		[Token(Token = "0x14000013")]
		event Action<ICommand, bool> Completed;

		[Token(Token = "0x60000D7")]
		void Execute();
	}
}
