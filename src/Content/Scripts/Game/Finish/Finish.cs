/*
 * Fires a PlayerEnterFinish signal on the injected SignalBus each time a collider carrying a
 * PlayerController enters this object's trigger.
 */
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Signals;
using UnityEngine;
using Zenject;

namespace Content.Scripts.Game.Finish
{
    public class Finish : MonoBehaviour
    {
        [Inject]
        private SignalBus m_signalBus;

        private void OnTriggerEnter(Collider other)
        {
            if (other.TryGetComponent(out PlayerController player))
            {
                this.m_signalBus.Fire(new PlayerEnterFinish());
            }
        }
    }
}
