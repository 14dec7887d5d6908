/*
 * A platform-neutral contract for registering a channel, requesting access, detecting a launch
 * from a notification, and scheduling or cancelling notifications. RegisteredNotifications counts
 * how many notifications the subclasses have scheduled.
 */
using Raldetra.LocalNotifications.Data.NotificationData;
using System.Collections;

namespace Raldetra.LocalNotifications.Logic
{
	public abstract class NotificationLogic
	{
		public int RegisteredNotifications { get; protected set; }

		public abstract void RegisterNotificationChannel();

		public abstract IEnumerator CheckNotificationAccess();

		public abstract void CheckIfOpenFromNotification();

		public abstract void SetupNotification(NotificationData notificationData);

		public abstract void CancelAllLocalNotifications();
	}
}
