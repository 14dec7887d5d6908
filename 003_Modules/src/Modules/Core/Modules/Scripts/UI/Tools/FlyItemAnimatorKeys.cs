/*
 * Static readonly animator parameter IDs for showing the item and for appearance duration and
 * speed, assignable only in the static constructor.
 */
namespace Modules.Core.Modules.Scripts.UI.Tools
{
	public static class FlyItemAnimatorKeys
	{
		public static readonly int show_item;

		public static readonly int appearance_anim_duration;

		public static readonly int appearance_anim_speed;

		static FlyItemAnimatorKeys()
		{
		}
	}
}
