/*
 * A concrete notification asset that adds nothing to the base class, so its title and subtitle are
 * returned exactly as they were authored.
 */
using Raldetra.LocalNotifications.Data.Constants;
using Raldetra.LocalNotifications.Data.Structures;
using UnityEngine;

namespace Raldetra.LocalNotifications.Data.NotificationData
{
	[CreateAssetMenu(fileName = "DefaultNotificationData", menuName = "Notifications/New Default Notification Data", order = 50)]
	public class DefaultNotificationData : NotificationData
	{
	}
}
