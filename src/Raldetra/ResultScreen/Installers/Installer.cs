/*
 * Binds the result screen module. ILevelResult and ILevelExit come from the GameCore module's
 * container, so this module uses the same objects GameCore made. The data model, the session
 * filler and three signals are bound here.
 */
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.GameCore.Main;
using Raldetra.GameCore.Signals;
using Raldetra.ResultScreen.DataModel;
using Raldetra.ResultScreen.Signals;
using Modules.Core.Modules.Scripts.Loading;
using Modules.Core.Modules.Scripts.ReworkModules;
using UnityEngine;
using Zenject;
namespace Raldetra.ResultScreen.Installers
{
    [CreateAssetMenu(fileName = "ResultScreenInstaller", menuName = "Raldetra/Modules/ResultScreen/Installer")]
    public class Installer : ScriptableModuleInstaller
    {
        public override void InstallBindings(DiContainer container)
        {
            base.InstallBindings(container);

            // The lookup runs when the binding is first resolved, not at install time, so the
            // GameCore module must be reachable through ModulesContainer by then. AsSingle keeps
            // that first result.
            Container.Bind<ILevelResult>().FromMethod(context => GameCoreContainer(context.Container).Resolve<ILevelResult>()).AsSingle();
            Container.Bind<ILevelExit>().FromMethod(context => GameCoreContainer(context.Container).Resolve<ILevelExit>()).AsSingle();
            Container.Bind<ResultScreenDataModel>().AsSingle();
            // NonLazy creates the session filler as soon as the container starts, with nothing
            // needing to inject it.
            Container.Bind<ResultScreenSessionFiller>().AsSingle().NonLazy();
            Container.DeclareSignal<SessionArgsFillSignal>();
            Container.DeclareSignal<ReplaySignal>();
            Container.DeclareSignal<ResultScreenStarFillInPlaySignal>();
        }

        // The level's result and exit belong to the GameCore module, beside this one.
        private static DiContainer GameCoreContainer(DiContainer container) =>
            container.Resolve<ModulesContainer>().GetModule(nameof(GameCoreModule)).Container;
    }
}
