using MoreMountains.NiceVibrations;
using UnityEngine;
using Zenject;

public class HandTutorial : MonoBehaviour
{
	[Inject]
	private SignalBus m_signalBus;

	private void Awake()
	{
	}

	private void DisableTutorial()
	{
	}

	private void OnDestroy()
	{
	}
}
