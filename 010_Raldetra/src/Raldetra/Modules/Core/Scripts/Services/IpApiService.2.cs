/*
 * Declares no members, so it holds no state and has no behaviour.
 */
using Il2CppDummyDll;
namespace Raldetra.Modules.Core.Scripts.Services
{
	[Token(Token = "0x2000017")]
	public class IpApiService
	{
	}
}
