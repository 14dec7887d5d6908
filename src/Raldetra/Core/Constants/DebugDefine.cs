/*
 * Names of the define symbols that switch on debug code.
 */
namespace Raldetra.Core.Constants
{
    public static class DebugDefine
    {
        public const string DebugLogEnableWithAlert = "DEBUG_LOG_ENABLE_WITH_ALERT";
    }
}
