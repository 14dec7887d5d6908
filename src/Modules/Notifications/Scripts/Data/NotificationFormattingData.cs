/*
 * Serializable notification text options per id: an optional format string, an optional username
 * format, and a format argument.
 */
using System;
using UnityEngine.Serialization;

namespace Modules.Notifications.Scripts.Data
{
    [Serializable]
    public class NotificationFormattingData
    {
        public string id;
        public bool needFormatting;
        public string formatText;
        public bool needUsernameFormat;
        public string formatArg;
    }
}
