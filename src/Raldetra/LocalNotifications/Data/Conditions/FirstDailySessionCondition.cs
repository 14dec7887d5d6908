/*
 * Condition asset that allows a notification only in the first session of the day, and only before
 * its delivery time, counted in minutes from that session's start, has passed.
 */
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
            // Later sessions of the same day fail here without checking the time.
            if (!this.IsFirstDailySession())
            {
                return false;
            }

            return !this.IsNotificationWasDelivered(notificationData);
        }

        private bool IsFirstDailySession()
        {
            return Extensions.NotificationStatistics.DailySessionsCount == 1;
        }
        
        private bool IsNotificationWasDelivered(NotificationData.NotificationData notificationData)
        {
            DateTime startSessionTime = Extensions.NotificationStatistics.EnterSessionDateTime;
            // A session entered at 10:00 with DeliverTime 30 gives 10:30, so sending is allowed
            // until 10:30.
            DateTime deliverTime =
                startSessionTime.AddMinutes(notificationData.DeliverTime);

            return DateTime.Now >= deliverTime;
        }
    }
}
