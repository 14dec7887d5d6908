/*
 * Fires a new ActivateJoystick signal on the injected SignalBus whenever the public method is
 * called.
 */
using Content.Scripts.Signals;
using UnityEngine;
using Zenject;

namespace Content.Scripts.UI
{
	public class JoystickEventActivator : MonoBehaviour
	{
		public void FireActivateJoystick()
		{
			this.m_signalBus.Fire<ActivateJoystick>(new ActivateJoystick());
		}

		[Inject]
		private SignalBus m_signalBus;
	}
}
