/*
 * Names the two screen edges where a banner can sit.
 */
namespace Raldetra.Core.Ads
{
	public enum BannerPosition
	{
		/// <summary>
		/// Numbering starts at 1, so Bottom is 2 and default(BannerPosition), which is 0, matches
		/// neither member.
		/// </summary>
		Top = 1,
		Bottom
	}
}
