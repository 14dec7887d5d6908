using System;
using Raldetra.LocalNotifications.Enums;

namespace Raldetra.LocalNotifications.Extensions
{
    public static class NotificationEvents
    {
        public static Action<SubscriptionStatus> OnAccessStatusChecked;
        public static Action OnOpenFromNotification;
    }
}
