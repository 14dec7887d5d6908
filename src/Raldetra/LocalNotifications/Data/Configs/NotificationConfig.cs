/*
 * Configuration asset for notification settings edited in the Unity inspector. Each private
 * serialized field is exposed through a matching getter-only property, so runtime code reads these
 * values but cannot change them through this type.
 */
using Raldetra.LocalNotifications.Data.FormattingLogic;
using UnityEngine;

namespace Raldetra.LocalNotifications.Data.Configs
{
    [CreateAssetMenu(menuName = "Local Notifications/Config")]
    public class NotificationConfig : ScriptableObject
    {
        /// <summary>
        /// Unlike the other settings, this one is a public field, so code can overwrite it at
        /// runtime as well as in the inspector.
        /// </summary>
        [Tooltip("When player close the game, will be catch on current session and wait before finishing. It's necessary for use  specific notifications")]
        public int endSessionTimer;

        [SerializeField] private bool m_isNotificationsEnabled;
        [SerializeField] private int m_androidMaxRegisteredNotification;
        [SerializeField] private bool m_useNextScheduling;
        [SerializeField] private int m_nextSchedulingCount;
        [SerializeField] private bool m_isChangePlayedDateOnLaunch;
        [SerializeField] private bool m_isRefreshGameplayStatisticsOnLaunch;
        [SerializeField] private bool m_isRefreshDailyStatisticsOnLaunch;
        [SerializeField] private float m_sessionLifeTimeInMinutes;

        /// <summary>
        /// These getters have no setters, so their values change only by editing the asset's
        /// serialized fields.
        /// </summary>
        public bool IsNotificationsEnabled => m_isNotificationsEnabled;
        public int AndroidMaxRegisteredNotification => m_androidMaxRegisteredNotification;
        public bool UseNextScheduling => m_useNextScheduling;
        public int NextSchedulingCount => m_nextSchedulingCount;
        public bool IsChangePlayedDateOnLaunch => m_isChangePlayedDateOnLaunch;
        public bool IsRefreshGameplayStatisticsOnLaunch => m_isRefreshGameplayStatisticsOnLaunch;
        public bool IsRefreshDailyStatisticsOnLaunch => m_isRefreshDailyStatisticsOnLaunch;
        public float SessionLifeTimeInMinutes => m_sessionLifeTimeInMinutes;
    }
}
