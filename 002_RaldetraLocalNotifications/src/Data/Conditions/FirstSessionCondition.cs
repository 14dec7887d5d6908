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
            return PlayerPrefs.GetInt(Extensions.NotificationEvents.PLAYER_PREFS_FIRST_SESSION_NAME,Extensions.NotificationEvents.TRUE) == 0;
        }
    }
}
