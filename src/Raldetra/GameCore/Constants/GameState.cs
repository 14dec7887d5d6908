/*
 * Constant string names for game state transitions, plus parameter key names grouped under
 * Parameters.
 */
namespace Raldetra.GameCore.Constants
{
    public static class GameState
    {
        public const string OnNext          = "OnNext";
        public const string ToMenu          = "OnMenu";
        public const string OnLevelFail     = "OnLevelFail";
        public const string OnLevelRestart  = "OnLevelRestart";
        public const string OnLevelComplete = "OnLevelComplete";

        /// <summary>
        /// Parameter key names, kept apart from the state names above.
        /// </summary>
        public static class Parameters
        {
            public const string Restarts  = "restarts";
            public const string SubLevels = "sublevels";
        }
    }
}
