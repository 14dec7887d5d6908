/*
 * Contract pairing a method that marks a state complete with an event.
 */
using System;

namespace Raldetra.GameCore.Gameplay.Interfaces
{
    public interface IStateComplete
    {
        event Action OnStateCompleteEvent;

        void OnStateComplete();
    }
}
