/*
 * Names of the result screen's sounds in the audio database.
 */
namespace Raldetra.ResultScreen
{
    public static class RaldetraResultScreenSfx
    {
        public static class Screen
        {
            public const string Win = "win";
            public const string Lose = "lose";
            public const string Star = "star";
        }
    }
}
