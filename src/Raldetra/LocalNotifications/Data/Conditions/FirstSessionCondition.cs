/*
 * Condition asset that allows a notification only when the shared statistics report exactly one
 * session overall, whatever notification data it gets.
 */
using Raldetra.LocalNotifications.Data.NotificationData;
using UnityEngine;

namespace Raldetra.LocalNotifications.Data.Conditions
{
    [CreateAssetMenu(menuName = "Local Notifications/Conditions/First Session Condition")]
    public class FirstSessionCondition : NotificationCondition
    {
        public override bool IsCanSendNotification(NotificationData.NotificationData notificationData)
        {
            return this.IsFirstSession();
        }

        private bool IsFirstSession()
        {
            // Any other count, including 0, blocks sending.
            return Extensions.NotificationStatistics.SessionsCount == 1;
        }
    }
}
