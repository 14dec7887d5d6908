using Raldetra.LocalNotifications.Data.FormattingLogic;
using UnityEngine;

namespace Raldetra.LocalNotifications.Data.Configs
{
    [CreateAssetMenu(menuName = "Local Notifications/Config")]
    public class NotificationConfig : ScriptableObject
    {
        [Tooltip("When player close the game, will be catch on current session and wait before finishing. It's necessary for use  specific notifications")]
        public int endSessionTimer;
    }
}
