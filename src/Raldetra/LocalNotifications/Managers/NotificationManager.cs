/*
 * A scene component that tracks session statistics and schedules local notifications around app
 * pauses. On its first Start it applies the configured statistic resets and updates session
 * counts. It then lazily creates the Android logic, starts the access check, registers the channel
 * and checks for a launch from a notification. Pausing cancels existing schedules and re-registers
 * every allowed notification from the serialized list. Resuming cancels them all, so scheduled
 * notifications are present only while the app is paused. The last-played date, stored in UTC,
 * drives the daily reset of session counts.
 */
using Raldetra.LocalNotifications.Data.Configs;
using Raldetra.LocalNotifications.Data.NotificationData;
using Raldetra.LocalNotifications.Extensions;
using Raldetra.LocalNotifications.Logic;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raldetra.LocalNotifications.Managers
{
	public class NotificationManager : MonoBehaviour
	{
		[SerializeField]
		private NotificationConfig m_config;

		[SerializeField]
		private List<NotificationData> m_notifications;

		private NotificationLogic m_notificationLogic;

		private bool m_initialized;

		private const string LAST_PLAYED_DATE_KEY = "NS_last_played_date";

		private void Start()
		{
			if (!m_initialized)
			{
				RefreshStatisticsOnLaunch();

				HandleStatistics();

				m_initialized = true;
			}

			TryCreateNotificationLogic();
			// The coroutine runs on this component, so the access check stops if the component is
			// disabled or destroyed.
			StartCoroutine(m_notificationLogic.CheckNotificationAccess());
			m_notificationLogic.RegisterNotificationChannel();
			m_notificationLogic.CheckIfOpenFromNotification();

			// The date is written after HandleStatistics has already compared it, so the daily
			// reset sees the previous launch's date.
			if (m_config.IsChangePlayedDateOnLaunch)
				CustomPlayerPrefs.SetDateTime(LAST_PLAYED_DATE_KEY, DateTime.UtcNow);
		}

		private void OnApplicationPause(bool isPause)
		{
			if (isPause)
				SetupNotifications();
			else
				CancelAllLocalNotifications();
		}

		private void SetupNotifications()
		{
			if (!m_config.IsNotificationsEnabled || m_notifications == null)
				return;

			TryCreateNotificationLogic();
			// Clearing first stops repeated pauses from stacking duplicate schedules, and it
			// restarts the registered count at zero.
			m_notificationLogic.CancelAllLocalNotifications();

			int count = 0;
			for (int i = 0; i < m_notifications.Count; i++)
			{
				NotificationData notificationData = m_notifications[i];

				// A disallowed asset does not advance count, so it does not use up a slot under
				// the cap.
				if (!notificationData.IsCanSendNotification())
					continue;

				m_notificationLogic.SetupNotification(notificationData);
				count++;

				int maxRegisteredNotifications = m_config.AndroidMaxRegisteredNotification;
				int maxNextSchedulingNotifications = m_config.NextSchedulingCount;

				// For example, a maximum of 64 and a next-scheduling count of 4 stop the loop
				// after 60 notifications. An asset that SetupNotification skips because its date
				// is in the past is still counted. Without UseNextScheduling, the list is not
				// capped.
				if (m_config.UseNextScheduling && m_config.NextSchedulingCount > 0 && (count >= maxRegisteredNotifications - maxNextSchedulingNotifications))
					break;
			}
		}

		private void CancelAllLocalNotifications()
		{
			TryCreateNotificationLogic();
			m_notificationLogic.CancelAllLocalNotifications();
		}

		private void TryCreateNotificationLogic()
		{
			if (m_notificationLogic != null)
				return;

			m_notificationLogic = new AndroidNotificationLogic();
		}

		private void RefreshStatisticsOnLaunch()
		{
			// These flags reset the stored counters on every launch, before the daily and session
			// logic runs.
			if (m_config.IsRefreshGameplayStatisticsOnLaunch)
				NotificationStatistics.SessionsCount = 0;

			if (m_config.IsRefreshDailyStatisticsOnLaunch)
				NotificationStatistics.DailySessionsCount = 0;
		}

		private void HandleStatistics()
		{
			// Compares the stored UTC date with today's UTC date. A missing key gives MinValue, so
			// the first launch also resets the daily count.
			if (IsNeedToResetDailyStatistics())
				NotificationStatistics.DailySessionsCount = 0;

			int sessionsCount = NotificationStatistics.SessionsCount;
			int dailySessionsCount = NotificationStatistics.DailySessionsCount;

			// Session and daily counts increase only for a new session, while played games
			// increase on every call, including right after being reset to 0 (giving 1).
			if (IsItNewSessionAfterPause())
			{
				NotificationStatistics.PlayedGamesInSession = 0;
				NotificationStatistics.EnterSessionDateTime = DateTime.Now;

				NotificationStatistics.SessionsCount = ++sessionsCount;
				NotificationStatistics.DailySessionsCount = ++dailySessionsCount;
			}

			int playedGamesInSession = NotificationStatistics.PlayedGamesInSession;
			NotificationStatistics.PlayedGamesInSession = ++playedGamesInSession;
		}

		private bool IsNeedToResetDailyStatistics()
		{
			return CustomPlayerPrefs.GetDateTime(LAST_PLAYED_DATE_KEY, DateTime.MinValue).Date != DateTime.UtcNow.Date;
		}

		private bool IsItNewSessionAfterPause()
		{
			DateTime leaveSessionDateTime = NotificationStatistics.LeaveSessionDateTime;

			// A leave time of MinValue (never set in this process) or zero played games counts as
			// a new session.
			if (leaveSessionDateTime == DateTime.MinValue || NotificationStatistics.PlayedGamesInSession == 0)
				return true;

			// Otherwise, the gap since leaving, measured against UtcNow, must reach the configured
			// lifetime in minutes.
			return Math.Abs((DateTime.UtcNow - leaveSessionDateTime).TotalMinutes) >= m_config.SessionLifeTimeInMinutes;
		}
	}
}
