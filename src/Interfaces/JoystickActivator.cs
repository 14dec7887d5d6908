/*
 * A MonoBehaviour that holds a VariableJoystick and a SignalBus filled by Zenject field injection.
 * It has Start and OnDestroy lifecycle hooks plus handlers for level start and finish.
 */
using UnityEngine;
using Zenject;
using Content.Scripts.Signals;

namespace Interfaces
{
    public class JoystickActivator : MonoBehaviour
    {
        [SerializeField] private VariableJoystick m_variableJoystick;
        [Inject] private SignalBus m_signalBus;

        private void Start()
        {
            m_signalBus.Subscribe<LevelStart>(OnLevelStart);
            m_signalBus.Subscribe<ActivateJoystick>(OnLevelStart);
            m_signalBus.Subscribe<PlayerEnterFinish>(OnLevelFinish);
            m_signalBus.Subscribe<PlayerDead>(OnLevelFinish);
        }

        private void OnLevelFinish()
        {
            m_variableJoystick.IsJoystickAllowed = false;
        }

        private void OnLevelStart()
        {
            m_variableJoystick.IsJoystickAllowed = true;
        }

        private void OnDestroy()
        {
            m_signalBus.TryUnsubscribe<LevelStart>(OnLevelStart);
            m_signalBus.TryUnsubscribe<ActivateJoystick>(OnLevelStart);
            m_signalBus.TryUnsubscribe<PlayerEnterFinish>(OnLevelFinish);
            m_signalBus.TryUnsubscribe<PlayerDead>(OnLevelFinish);
        }
    }
}
