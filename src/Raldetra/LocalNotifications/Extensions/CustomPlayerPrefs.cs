/*
 * Thin wrappers over Unity PlayerPrefs that add bool and DateTime storage. Bools are stored as the
 * int 1 or 0, and dates as the decimal string of DateTime.ToBinary.
 */
using System;
using UnityEngine;

namespace Raldetra.LocalNotifications.Extensions
{
	public static class CustomPlayerPrefs
	{
		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		public static string GetString(string key, string defaultValue)
		{
			return PlayerPrefs.GetString(key, defaultValue);
		}

		public static void SetBool(string key, bool value)
		{
			SetInt(key, value ? 1 : 0);
		}

		public static bool GetBool(string key, bool defaultValue)
		{
			// Only a stored value of exactly 1 reads as true; any other int reads as false.
			return GetInt(key, defaultValue ? 1 : 0) == 1 ? true : false;
		}

		public static DateTime GetDateTime(string key, DateTime defaultValue)
		{
			// A missing or non-numeric string parses as 0, and a 0 returns the default, so an
			// unset key yields defaultValue instead of throwing.
			if (!long.TryParse(PlayerPrefs.GetString(key), out long binaryDate))
				binaryDate = 0;

			if (binaryDate == 0)
				return defaultValue;

			return DateTime.FromBinary(binaryDate);
		}

		public static void SetDateTime(string key, DateTime value)
		{
			string binaryDate = Convert.ToString(value.ToBinary());

			PlayerPrefs.SetString(key, binaryDate);
		}
	}
}
