/*
 * A base asset that describes one local notification: its authored title and subtitle, a weekly or
 * daily fire time, and a list of conditions that must all pass before it is scheduled. The manager
 * calls IsCanSendNotification first, and the platform logic then reads Title, SubTitle and
 * FireTimeData to build the notification. ReceivedDate is persisted in player prefs under the
 * asset's own name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Raldetra.LocalNotifications.Data.Conditions;
using Raldetra.LocalNotifications.Data.Structures;
using Raldetra.LocalNotifications.Extensions;

namespace Raldetra.LocalNotifications.Data.NotificationData
{
	public abstract class NotificationData : ScriptableObject
	{
		[SerializeField]
		protected string m_title;

		[SerializeField]
		protected string m_subTitle;

		[SerializeField]
		protected FireTimeData m_fireTimeData;

		[SerializeField]
		protected List<NotificationCondition> m_conditions;

		public virtual string Title => m_title;

		public virtual string SubTitle => m_subTitle;

		public virtual FireTimeData FireTimeData => m_fireTimeData;

		/// <summary>
		/// Fractional minutes from now until the next fire time, which is recomputed from the clock
		/// on each read.
		/// </summary>
		public double DeliverTime => (FireTimeData.FireTime - DateTime.Now).TotalMinutes;

		public DateTime ReceivedDate
		{
			// The value is keyed by the asset name, so assets that share a name share one stored
			// date. An unset or unparsable key returns default(DateTime).
			get => CustomPlayerPrefs.GetDateTime(name, new DateTime());
			set => CustomPlayerPrefs.SetDateTime(name, value);
		}

		[ContextMenu("Check Date")]
		public void CheckDate()
		{
			DateTime dateTime = FireTimeData.FireTime;

			Debug.Log($"Fire Time - {dateTime} Noe - {DateTime.Now}");
		}

		[ContextMenu("Test night mode")]
		public void TestNightMode()
		{
			foreach (var timeZoneInfo in TimeZoneInfo.GetSystemTimeZones())
			{
				if (timeZoneInfo.BaseUtcOffset.Hours == 0 && timeZoneInfo.BaseUtcOffset.Minutes == 0)
				{
					DateTime dateTime = DateTime.Now;

					dateTime = TimeZoneInfo.ConvertTime(dateTime, timeZoneInfo);

					Debug.Log($"{timeZoneInfo.Id} - {dateTime}");
				}
			}
		}

		public bool IsCanSendNotification()
		{
			// A null or empty list means the notification is always allowed. Otherwise the first
			// condition that returns false stops the loop, and later conditions are not evaluated.
			int conditionsCount = m_conditions != null ? m_conditions.Count : 0;

			if (conditionsCount == 0)
				return true;

			for (int i = 0; i < conditionsCount; i++)
			{
				NotificationCondition condition = m_conditions[i];

				if (condition.IsCanSendNotification(this) == false)
					return false;
			}

			return true;
		}
	}
}
