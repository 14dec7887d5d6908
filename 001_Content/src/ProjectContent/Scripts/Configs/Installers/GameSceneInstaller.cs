/*
 * A MonoInstaller for the game scene that keeps a VariableJoystick reference assigned in the
 * Inspector. Zenject calls its InstallBindings when the scene's context installs.
 */
using Content.Configs;
using Content.Scripts.Providers;
using Raldetra.GameCore.Model;
using Raldetra.Core.Common.Utilities;
using Raldetra.Core.Modules;
using Raldetra.Core.Signals;
using Raldetra.QualitySystem.Analyzer;
using Raldetra.QualitySystem.Tweaker;
using UnityEngine;
using Zenject;

namespace ProjectContent.Scripts.Configs.Installers
{
    public class GameSceneInstaller : MonoInstaller
    {
        [SerializeField] private VariableJoystick m_joystickMovement = default(VariableJoystick);

        public override void InstallBindings()
        {
            
        }
    }
}
