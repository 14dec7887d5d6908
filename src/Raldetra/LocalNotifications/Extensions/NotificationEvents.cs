/*
 * Shared score key and static event delegates, which are plain public fields that any code may
 * assign or invoke.
 */
using System;
using Raldetra.LocalNotifications.Enums;

namespace Raldetra.LocalNotifications.Extensions
{
    public static class NotificationEvents
    {
        public const string PLAYER_PREFS_SCORE_NAME = "NS_score";

        public static Action<SubscriptionStatus> OnAccessStatusChecked;
        public static Action OnOpenFromNotification;
    }
}
