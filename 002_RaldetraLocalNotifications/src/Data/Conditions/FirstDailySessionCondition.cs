using System;
using Raldetra.LocalNotifications.Data.NotificationData;
using UnityEngine;
using UnityEngine.Serialization;

namespace Raldetra.LocalNotifications.Data.Conditions
{
    [CreateAssetMenu(menuName = "Local Notifications/Conditions/First Session Of Day Condition")]
    public class FirstDailySessionCondition : NotificationCondition
    {
        public override bool IsCanSendNotification(NotificationData.NotificationData notificationData)
        {
            if (!this.IsFirstDailySession())
            {
                return false;
            }

            return !this.IsNotificationWasDelivered(notificationData);
        }

        private bool IsFirstDailySession()
        {
            return PlayerPrefs.GetInt(Extensions.NotificationEvents.PLAYER_PREFS_FIRST_DAILY_NAME,Extensions.NotificationEvents.TRUE) == 0;
        }
        
        private bool IsNotificationWasDelivered(NotificationData.NotificationData notificationData)
        {
            DateTime startSessionTime = DateTime.Parse(PlayerPrefs.GetString(
                Extensions.NotificationEvents.PLAYER_PREFS_INIT_SESSION_TIME));
            DateTime deliverTime =
                startSessionTime.AddMinutes(notificationData.DeliverTime);

            return DateTime.Now >= deliverTime;
        }
    }
}
