/*
 * Holds the number of days in a week, which is used to wrap weekday offsets when computing fire
 * times.
 */
using UnityEngine;

namespace Raldetra.LocalNotifications.Data.Constants
{
	public static class NotificationSystemConstants
	{
		public static int MAX_DAYS_IN_WEEK;

		static NotificationSystemConstants()
		{
			MAX_DAYS_IN_WEEK = 7;
		}
	}
}
