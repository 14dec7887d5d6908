/*
 * Session counters persisted in PlayerPrefs under fixed keys, plus two session timestamps held
 * only in memory. The counters survive restarts. EnterSessionDateTime and LeaveSessionDateTime are
 * plain static properties, so they start at DateTime.MinValue in each new process. The date
 * helpers use the same binary-string format as CustomPlayerPrefs, so values written by either
 * class can be read by the other.
 */
using System;
using System.Text;

namespace Raldetra.LocalNotifications.Extensions
{
	public static class NotificationStatistics
	{
		private const string SESSIONS_COUNT_KEY = "NS_sessions_count";
		private const string DAILY_SESSIONS_COUNT_KEY = "NS_daily_sessions_count";
		private const string PLAYED_GAMES_IN_SESSION = "NS_played_games_in_session";
		private const string IS_ALLOW_STATUS_CHECKED_KEY = "NS_is_allow_status_checked";

		public static int SessionsCount
		{
			get => CustomPlayerPrefs.GetInt(SESSIONS_COUNT_KEY, 0);
			set => CustomPlayerPrefs.SetInt(SESSIONS_COUNT_KEY, value);
		}

		public static bool IsAllowStatusChecked
		{
			get => CustomPlayerPrefs.GetBool(IS_ALLOW_STATUS_CHECKED_KEY, false);
			set => CustomPlayerPrefs.SetBool(IS_ALLOW_STATUS_CHECKED_KEY, value);
		}

		public static int DailySessionsCount
		{
			get => CustomPlayerPrefs.GetInt(DAILY_SESSIONS_COUNT_KEY, 0);
			set => CustomPlayerPrefs.SetInt(DAILY_SESSIONS_COUNT_KEY, value);
		}

		public static int PlayedGamesInSession
		{
			get => CustomPlayerPrefs.GetInt(PLAYED_GAMES_IN_SESSION, 0);
			set => CustomPlayerPrefs.SetInt(PLAYED_GAMES_IN_SESSION, value);
		}

		public static DateTime EnterSessionDateTime { get; set; }

		public static DateTime LeaveSessionDateTime { get; set; }

		public static void SetDateTime(string key, DateTime dateTime)
		{
			CustomPlayerPrefs.SetString(key, Convert.ToString(dateTime.ToBinary()));
		}

		/// <summary>
		/// The default is converted to its binary string and used as the PlayerPrefs fallback. A
		/// stored string that is not numeric makes Convert.ToInt64 throw rather than return the
		/// default.
		/// </summary>
		public static DateTime GetDateTime(string key, DateTime defaultValue = new DateTime())
		{
			long binaryDate = Convert.ToInt64(CustomPlayerPrefs.GetString(key, Convert.ToString(defaultValue.ToBinary())));
			return DateTime.FromBinary(binaryDate);
		}
	}
}
