/*
 * Status carried by the access-check event, with Yes as 0 and No as 1.
 */
namespace Raldetra.LocalNotifications.Enums
{
    public enum SubscriptionStatus
    {
        Yes = 0,
        No = 1
    }
}
