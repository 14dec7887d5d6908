/*
 * Inspector-editable hour and minute pair; the night condition reads only the hours.
 */
using System;

namespace Raldetra.LocalNotifications.Data.Structures
{
    [Serializable]
    public struct TimeData
    {
        public int hours;
        public int minutes;
    }
}
