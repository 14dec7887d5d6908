/*
 * A MonoInstaller for the game scene that keeps a VariableJoystick reference assigned in the
 * Inspector. Zenject calls its InstallBindings when the scene's context installs.
 */
using Interfaces;
using UnityEngine;
using Zenject;

namespace ProjectContent.Scripts.Configs.Installers
{
    public class GameSceneInstaller : MonoInstaller
    {
        [SerializeField] private VariableJoystick m_joystickMovement = default(VariableJoystick);

        public override void InstallBindings()
        {
            Container.Bind<IJoystickMovement>().FromInstance(m_joystickMovement).AsSingle();
        }
    }
}
