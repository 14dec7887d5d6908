/*
 * The Android implementation of the notification logic, built on Unity's mobile notifications
 * package. Every notification is sent through one high-importance channel. Access is checked by a
 * coroutine that polls a permission request and reports Yes or No through NotificationEvents.
 * Scheduling increments the base class counter, and cancelling resets it to zero.
 */
using System;
using System.Collections;
using Raldetra.LocalNotifications.Data.NotificationData;
using Raldetra.LocalNotifications.Enums;
using Raldetra.LocalNotifications.Extensions;
using UnityEngine;
using Unity.Notifications.Android;

namespace Raldetra.LocalNotifications.Logic
{
	public class AndroidNotificationLogic : NotificationLogic
	{
		private const string NOTIFICATION_CHANNEL_ID = "channel_id";
		private const string NOTIFICATION_CHANNEL_NAME = "Default Channel";
		private const string NOTIFICATION_CHANNEL_DESCRIPTION = "Generic notifications";

		public override void RegisterNotificationChannel()
		{
			AndroidNotificationChannel channel = new AndroidNotificationChannel()
			{
				Id = NOTIFICATION_CHANNEL_ID,
				Name = NOTIFICATION_CHANNEL_NAME,
				Importance = Importance.High,
				Description = NOTIFICATION_CHANNEL_DESCRIPTION
			};

			AndroidNotificationCenter.RegisterNotificationChannel(channel);
		}

		public override IEnumerator CheckNotificationAccess()
		{
			var request = new PermissionRequest();

			// Yields one frame at a time while the request is pending, so the status event fires
			// only after a final answer.
			while (request.Status == PermissionStatus.RequestPending)
				yield return null;

			// Marked as checked whatever the outcome, including a denial.
			NotificationStatistics.IsAllowStatusChecked = true;
			NotificationEvents.OnAccessStatusChecked?.Invoke(request.Status == PermissionStatus.Allowed ? SubscriptionStatus.Yes : SubscriptionStatus.No);
		}

		public override void CheckIfOpenFromNotification()
		{
			var notificationIntentData = AndroidNotificationCenter.GetLastNotificationIntent();

			// A non-null last intent means the app was opened by tapping a notification.
			if (notificationIntentData != null)
				NotificationEvents.OnOpenFromNotification?.Invoke();
		}

		public override void SetupNotification(NotificationData notificationData)
		{
			// The comparison uses only the calendar date, so a fire time earlier today still
			// passes this check.
			if (notificationData == null || notificationData.FireTimeData.FireTime.Date < DateTime.Now.Date)
				return;

			AndroidNotification notification = GetNotification(notificationData);
			AndroidNotificationCenter.SendNotification(notification, NOTIFICATION_CHANNEL_ID);

			RegisteredNotifications++;
		}

		public override void CancelAllLocalNotifications()
		{
			// The counter resets here because both displayed and pending notifications are
			// removed.
			RegisteredNotifications = 0;

			AndroidNotificationCenter.CancelAllDisplayedNotifications();
			AndroidNotificationCenter.CancelAllNotifications();
		}

		private AndroidNotification GetNotification(NotificationData notificationData)
		{
			AndroidNotification notification = new AndroidNotification
			{
				Title = notificationData.Title,
				Text = notificationData.SubTitle,
				FireTime = notificationData.FireTimeData.FireTime
			};

			return notification;
		}
	}
}
