/*
 * The coins of the running game held apart from the saved profile: the game's coins up to
 * maxStorageSize, the overflow in the bank, and a stream of the game's coins after each change.
 */
using UniRx;

namespace Modules.LevelEvent.Scripts.Model.User
{
    public static class CustomCoinsModel
    {
        public static double gameCoins;
        public static double bankCoins;
        public static double maxStorageSize = double.MaxValue;
        public static Subject<double> gameCoinsChanged = new Subject<double>();
    }
}
