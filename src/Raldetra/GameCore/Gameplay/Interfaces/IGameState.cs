/*
 * Gives read-only access to the current and previous game state.
 */
using Raldetra.GameCore.Gameplay.States;

namespace Raldetra.GameCore.Gameplay.Interfaces
{
    public interface IGameState
    {
        BaseGameState CurrentState { get; }
        BaseGameState PreviousState { get; }
    }
}
