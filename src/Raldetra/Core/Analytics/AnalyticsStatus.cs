/*
 * Three consent states for data sharing; Enabled is 0, so it is the default value.
 */
using Il2CppDummyDll;
namespace Raldetra.Core.Analytics
{
	[Token(Token = "0x2000032")]
	public enum AnalyticsStatus
	{
		[Token(Token = "0x400005D")]
		Enabled,
		[Token(Token = "0x400005E")]
		Disabled,
		[Token(Token = "0x400005F")]
		Awaiting
	}
}
