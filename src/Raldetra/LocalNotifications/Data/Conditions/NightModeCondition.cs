/*
 * Condition asset that blocks a notification whose projected delivery hour falls in an
 * inspector-set night window, using only the hour fields of the two TimeData bounds.
 */
using System;
using Raldetra.LocalNotifications.Data.NotificationData;
using Raldetra.LocalNotifications.Data.Structures;
using UnityEngine;
using UnityEngine.Serialization;

namespace Raldetra.LocalNotifications.Data.Conditions
{
    [CreateAssetMenuAttribute(menuName = "Local Notifications/Conditions/Night Condition")]
    public class NightModeCondition : NotificationCondition
    {
        [Tooltip("Notification doesn't send from this time")]
        [SerializeField]
        private TimeData m_notSendingFrom;
        
        [Tooltip("Notification doesn't send to this time")]
        [SerializeField]
        private TimeData m_notSendingTo;

        public override bool IsCanSendNotification(NotificationData.NotificationData notificationData)
        {
            // Projects the delivery from the current moment, not from the session start, by adding
            // DeliverTime minutes.
            DateTime notificationTime = DateTime.Now.AddMinutes(notificationData.DeliverTime);
            
            return !this.IsNightModeHandled(notificationTime);
        }

        private bool IsNightModeHandled(DateTime notificationTime)
        {
            // Both bounds are inclusive and minutes are ignored: with from 22 and to 7, hours
            // 22–23 and 0–7 block, while 8 through 21 pass.
            return notificationTime.Hour >= m_notSendingFrom.hours || notificationTime.Hour <= m_notSendingTo.hours;
        }
    }
}
