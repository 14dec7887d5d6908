/*
 * Base asset type for conditions, where each subclass decides from notification data whether
 * sending is allowed.
 */
using Raldetra.LocalNotifications.Data.NotificationData;
using UnityEngine;

namespace Raldetra.LocalNotifications.Data.Conditions
{
    public abstract class NotificationCondition : ScriptableObject
    {
        public abstract bool IsCanSendNotification(NotificationData.NotificationData notificationData);
    }
}
