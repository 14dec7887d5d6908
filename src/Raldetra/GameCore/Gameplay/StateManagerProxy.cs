/*
 * Relays game state and level events to whoever subscribes. Entering a state records it as current
 * and the prior one as previous, then notifies the enter subscribers, while exiting only notifies
 * the exit subscribers. Each of the remaining calls raises its matching event and does nothing
 * when no handler is attached.
 */
using System;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.GameCore.Gameplay.States;
using Raldetra.GameCore.Main;
using ILevelExit = Raldetra.GameCore.Gameplay.Interfaces.ILevelExit;

namespace Raldetra.GameCore.Gameplay
{
	public class StateManagerProxy : IStateComplete, ILevelResult, ILevelExit, IGameState, IGameStateListener
	{
		public event Action OnStateCompleteEvent;
		public event Action OnReturnToMenuEvent;
		
		public event Action OnLevelCompleteEvent;

		public event Action OnLevelRestartEvent;
		public event Action OnLevelFailEvent;
		public BaseGameState CurrentState { get; private set; }
		public BaseGameState PreviousState { get; private set; }

		public BaseGameStateEvent StateEnterSubscribers { get; } = new();
		public BaseGameStateEvent StateExitSubscribers { get; } = new();

		public void OnStateEnter(BaseGameState baseGameState)
		{
			// PreviousState must take the old value before CurrentState is overwritten; in the
			// other order both would hold the new state.
			PreviousState = CurrentState;
			CurrentState = baseGameState;
			StateEnterSubscribers.CallEvent(baseGameState);
		}

		public void OnStateExit(BaseGameState baseGameState) => StateExitSubscribers.CallEvent(baseGameState);
		
		public void OnStateComplete() => OnStateCompleteEvent?.Invoke();

		public void OnLevelComplete() => OnLevelCompleteEvent?.Invoke();

		public void OnLevelRestart() => OnLevelRestartEvent?.Invoke();

		public void OnLevelFail() => OnLevelFailEvent?.Invoke();

		public void OnReturnToMenu() => OnReturnToMenuEvent?.Invoke();
	}
}
