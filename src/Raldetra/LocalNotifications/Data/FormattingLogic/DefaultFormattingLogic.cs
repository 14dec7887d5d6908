/*
 * Base asset type for pluggable text formatting, where subclasses map input text to output.
 */
using UnityEngine;

namespace Raldetra.LocalNotifications.Data.FormattingLogic
{
    public abstract class DefaultFormattingLogic : ScriptableObject
    {
        public abstract string GetFormattedText(string text);
    }
}
