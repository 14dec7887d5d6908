/*
 * A static class exposing one Username string property, with a private USERNAME_KEY string
 * constant declared beside it.
 */
using Zenject;
using UnityEngine;

namespace Modules.Notifications.Scripts.Data
{
    public static class CustomNotificationsData
    {
        private const string USERNAME_KEY = "CND_username";

        public static string Username
        {
            get => PlayerPrefs.GetString(USERNAME_KEY);
            set => PlayerPrefs.SetString(USERNAME_KEY, value);
        }
    }
}
