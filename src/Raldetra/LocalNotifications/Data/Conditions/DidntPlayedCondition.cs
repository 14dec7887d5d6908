/*
 * Condition asset that allows a notification only while PlayerPrefs holds no nonzero value under
 * the shared score key, so it ignores the notification data.
 */
using Raldetra.LocalNotifications.Data.NotificationData;
using UnityEngine;

namespace Raldetra.LocalNotifications.Data.Conditions
{
    [CreateAssetMenu(menuName = "Local Notifications/Conditions/Didn't Played Condition")]
    public class DidntPlayedCondition : NotificationCondition
    {
        public override bool IsCanSendNotification(NotificationData.NotificationData notificationData)
        {
            return !this.IsPlayerPlayingYet();
        }

        private bool IsPlayerPlayingYet()
        {
            // A missing key reads as 0, so a fresh install counts as not yet played.
            return PlayerPrefs.GetInt(Extensions.NotificationEvents.PLAYER_PREFS_SCORE_NAME,0) != 0;
        }
    }
}
