/*
 * A MonoBehaviour that holds a VariableJoystick and a SignalBus filled by Zenject field injection.
 * It has Start and OnDestroy lifecycle hooks plus handlers for level start and finish.
 */
using UnityEngine;
using Zenject;
using Raldetra.GameCore.Signals;

namespace Interfaces
{
    public class JoystickActivator : MonoBehaviour
    {
        [SerializeField] private VariableJoystick m_variableJoystick;
        [Inject] private SignalBus m_signalBus;

        private void Start()
        {
            
        }

        private void OnLevelFinish()
        {
            
        }

        private void OnLevelStart()
        {

        }

        private void OnDestroy()
        {
            
        }
    }
}
