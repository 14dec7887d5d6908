/*
 * Static readonly animator parameter IDs for showing the item and for appearance duration and
 * speed, assignable only in the static constructor.
 */
using UnityEngine;

namespace Modules.Core.Modules.Scripts.UI.Tools
{
	public static class FlyItemAnimatorKeys
	{
		public static readonly int show_item;

		public static readonly int appearance_anim_duration;

		public static readonly int appearance_anim_speed;

		static FlyItemAnimatorKeys()
		{
			show_item = Animator.StringToHash(nameof(show_item));
			appearance_anim_duration = Animator.StringToHash(nameof(appearance_anim_duration));
			appearance_anim_speed = Animator.StringToHash(nameof(appearance_anim_speed));
		}
	}
}
