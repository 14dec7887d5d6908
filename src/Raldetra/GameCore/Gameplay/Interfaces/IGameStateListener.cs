/*
 * Receives a game state as it is entered and as it is exited.
 */
using Raldetra.GameCore.Gameplay.States;

namespace Raldetra.GameCore.Gameplay.Interfaces
{
    public interface IGameStateListener
    {
        void OnStateEnter(BaseGameState state);
        void OnStateExit(BaseGameState state);
    }
}
