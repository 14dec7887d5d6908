/*
 * For configuration assets: the asset menu folder, and the log of their checks against the project's
 * settings.
 */
using UnityEngine;

namespace Raldetra.Core
{
    public static class ConfigurationHelper
    {
        public const string menuName = "Raldetra/";

        public static void Log(string message)
        {
            Debug.Log(message);
        }

        public static void LogError(string message)
        {
            Debug.LogError(message);
        }
    }
}
