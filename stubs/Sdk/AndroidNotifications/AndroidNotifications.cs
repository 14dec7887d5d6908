// Stand-in for Unity's Mobile Notifications package on Android (Unity.Notifications.Android): the
// notification centre keeps the scheduled notifications in a list and logs each one scheduled or
// cancelled; the permission is granted at once; the notification the app was opened from is what the
// device tells.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public enum Importance { High }

    public enum PermissionStatus { RequestPending, Allowed }

    public class AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public Importance Importance { get; set; }
        public string Description { get; set; }
    }

    public class AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
    }

    // The notification the app was opened from.
    public class AndroidNotificationIntentData { }

    public class PermissionRequest
    {
        public PermissionRequest() => Debug.Log("[AndroidNotifications] permission asked: Allowed");

        public PermissionStatus Status => PermissionStatus.Allowed;
    }

    public static class AndroidNotificationCenter
    {
        public static readonly List<AndroidNotification> Scheduled = new List<AndroidNotification>();

        // Set by the device when the player opens the app from a notification (null: from the launcher).
        public static AndroidNotificationIntentData LastNotificationIntent { get; set; }

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel) =>
            Debug.Log($"[AndroidNotifications] channel '{channel.Id}' ({channel.Name}, {channel.Importance}) registered");

        public static AndroidNotificationIntentData GetLastNotificationIntent() => LastNotificationIntent;

        public static void SendNotification(AndroidNotification notification, string channelId)
        {
            Scheduled.Add(notification);
            Debug.Log($"[AndroidNotifications] scheduled on '{channelId}' at {notification.FireTime.ToString("ddd yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)}: "
                + $"\"{notification.Title}\" / \"{notification.Text}\"");
        }

        public static void CancelAllDisplayedNotifications() { }

        public static void CancelAllNotifications()
        {
            foreach (var notification in Scheduled)
                Debug.Log($"[AndroidNotifications] cancelled \"{notification.Title}\"");
            Scheduled.Clear();
        }
    }
}
