/*
 * Names the two screen edges where a banner can sit.
 */
using Il2CppDummyDll;
namespace Raldetra.Core.Ads
{
	[Token(Token = "0x200003D")]
	public enum BannerPosition
	{
		/// <summary>
		/// Numbering starts at 1, so Bottom is 2 and default(BannerPosition), which is 0, matches
		/// neither member.
		/// </summary>
		[Token(Token = "0x4000090")]
		Top = 1,
		[Token(Token = "0x4000091")]
		Bottom
	}
}
