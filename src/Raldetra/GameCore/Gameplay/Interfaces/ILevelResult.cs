/*
 * Contract for three level outcomes (complete, restart and fail), each a method paired with a
 * matching event.
 */
using System;

namespace Raldetra.GameCore.Gameplay.Interfaces
{
    public interface ILevelResult
    {
        event Action OnLevelCompleteEvent;
        event Action OnLevelRestartEvent;
        event Action OnLevelFailEvent;

        void OnLevelComplete();
        void OnLevelRestart();
        void OnLevelFail();
    }
 
}
