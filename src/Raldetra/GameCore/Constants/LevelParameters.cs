/*
 * String keys for a level's id, sublevel id and name, kept as constants.
 */
namespace Raldetra.GameCore.Constants
{
    public static class LevelParameters
    {
        public const string LEVEL_ID    = "level_id";
        public const string SUBLEVEL_ID = "sublevel_id";
        public const string LEVEL_NAME  = "level_name";
    }
}
