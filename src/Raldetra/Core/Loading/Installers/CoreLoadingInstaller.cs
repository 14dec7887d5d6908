/*
 * Adds this installer to the project context before any scene loads, then binds the loading
 * services: one WaitersController shared under its interfaces and itself, an auto-start flag, the
 * sub-loaders controller, and factories for the commands that loading sequences are built from.
 */
using System;
using Modules.Core.Modules.Scripts.Commands;
using Raldetra.Core.Commands.custom;
using Raldetra.Core.Loading.Waiting;
using Raldetra.Modules.Core.Loading;
using UnityEngine;
using Zenject;

namespace Raldetra.Core.Loading.Installers
{
    public class CoreLoadingInstaller : Installer<CoreLoadingInstaller>
    {
        /// <summary>
        /// SubsystemRegistration runs before the first scene loads, so the handler is attached
        /// ahead of scene loading.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void ProjectContextRegistration()
        {
            ProjectKernel.EditorPreInstall += OnPreInstallProjectContext;
        }

        private static void OnPreInstallProjectContext()
        {
            ProjectKernel.InstallProjectModule<CoreLoadingInstaller>(false);
        }

        public override void InstallBindings()
        {
            Container
                .BindInterfacesAndSelfTo<WaitersController>()
                .AsSingle();

            // True here makes WaitersController build and run its waiters as soon as it is
            // injected.
            Container.Bind<bool>().WithId(WaitersController.AUTO_START_WAITERS_ID).FromInstance(true);
            Container.Bind<AppSubLoadersController>().AsSingle();

            Container.BindFactory<Action<Action<bool>>, ActionCommand, ActionCommand.Factory>();
            Container.BindFactory<SequenceCommand, SequenceCommand.Factory>();
            Container.BindFactory<ParallelCommand, ParallelCommand.Factory>();
            Container.Bind<CustomMacroCommandsFactory>().AsSingle();
        }
    }
}
