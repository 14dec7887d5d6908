/*
 * Three subscription stages; None is 0, so it is the default.
 */
using Il2CppDummyDll;
namespace Raldetra.Core.Enums
{
	[Token(Token = "0x2000031")]
	public enum SubscriptionStage
	{
		[Token(Token = "0x4000059")]
		None,
		[Token(Token = "0x400005A")]
		Inactive,
		[Token(Token = "0x400005B")]
		Show
	}
}
