/*
 * Contract pairing a return-to-menu call with an event of matching name.
 */
using System;

namespace Raldetra.GameCore.Gameplay.Interfaces
{
    public interface ILevelExit
    {
        event Action OnReturnToMenuEvent;

        void OnReturnToMenu();
    }
}
