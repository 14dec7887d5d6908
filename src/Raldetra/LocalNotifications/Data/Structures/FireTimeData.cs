/*
 * A serializable weekday, hour and minute setting that resolves to the next matching local
 * DateTime each time FireTime is read.
 */
using Raldetra.LocalNotifications.Data.Constants;
using Raldetra.LocalNotifications.Enums;
using System;
using UnityEngine;

namespace Raldetra.LocalNotifications.Data.Structures
{
	[Serializable]
	public struct FireTimeData
	{
		[SerializeField, Tooltip("День недели")]
		private WeekDayType m_day;

		[SerializeField, Tooltip("Часы")]
		private int m_hours;

		[SerializeField, Tooltip("Минуты")]
		private int m_minutes;

		public DateTime FireTime
		{
			get => GetFireTime();
		}

		private DateTime GetFireTime()
		{
			DateTime now = DateTime.Now;

			// Adding 7 before the modulo keeps the offset in 0..6. For example, a day value of 1
			// with today's value of 5 gives (1 - 5 + 7) % 7 = 3 days ahead. AnyDay always starts
			// from today.
			int daysToFire = m_day == WeekDayType.AnyDay ? 0 : ((int) m_day - (int) now.DayOfWeek + NotificationSystemConstants.MAX_DAYS_IN_WEEK) % NotificationSystemConstants.MAX_DAYS_IN_WEEK;
			DateTime result = now.Date.AddDays(daysToFire).AddHours(m_hours).AddMinutes(m_minutes);

			// If the computed time has already passed, this moves it forward by one day for AnyDay
			// or one week otherwise, so the result is not earlier than now.
			if (result < now)
				result = result.AddDays(m_day == WeekDayType.AnyDay ? 1 : NotificationSystemConstants.MAX_DAYS_IN_WEEK);

			return result;
		}
	}
}
