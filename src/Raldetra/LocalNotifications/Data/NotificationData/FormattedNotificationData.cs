/*
 * A notification asset whose title and subtitle pass through a serialized formatting logic object
 * each time they are read. The fire time and the send conditions come from the base class
 * unchanged.
 */
using UnityEngine;
using Raldetra.LocalNotifications.Data.Conditions;
using Raldetra.LocalNotifications.Data.FormattingLogic;
using Raldetra.LocalNotifications.Data.Structures;

namespace Raldetra.LocalNotifications.Data.NotificationData
{
	[CreateAssetMenu(fileName = "FormattedNotificationData", menuName = "Notifications/New Formatted Notification Data", order = 50)]
	public class FormattedNotificationData : NotificationData
	{
		[SerializeField]
		private DefaultFormattingLogic m_formattingLogic;

		/// <summary>
		/// Formatting runs on every read, so the text reflects whatever state exists at the moment
		/// the platform logic builds the notification.
		/// </summary>
		public override string Title => m_formattingLogic.GetFormattedText(m_title);

		public override string SubTitle => m_formattingLogic.GetFormattedText(m_subTitle);
	}
}
