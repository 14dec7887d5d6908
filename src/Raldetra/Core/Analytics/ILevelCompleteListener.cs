/*
 * Receives the number of a completed level.
 */
using Il2CppDummyDll;
namespace Raldetra.Core.Analytics
{
	[Token(Token = "0x2000036")]
	public interface ILevelCompleteListener
	{
		[Token(Token = "0x60000CD")]
		void OnLevelComplete(int levelNumber);
	}
}
