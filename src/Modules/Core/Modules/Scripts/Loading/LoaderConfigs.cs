/*
 * Asset-based installer for the module system, loaded from Resources under its own type name and
 * holding the main module config plus the list of module configs. At subsystem registration it
 * hooks ProjectKernel.EditorPreInstall. When that fires, the asset is injected from the project
 * container and then installs its bindings. Installing binds the asset itself and queues every
 * module config for injection. It also runs MetaCoreInstaller for storage and User, and binds the
 * module services, factories and signals.
 */
using System;
using System.Collections.Generic;
using Raldetra.Core.Interfaces;
using UnityEngine;
using UnityEngine.Serialization;
using Modules.Core.Modules.ReworkModules.Signals;
using Modules.Core.Modules.Scripts.Commands.custom;
using Modules.Core.Modules.Scripts.Installers;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.UI.Elements;
using Modules.Core.Modules.Scripts.Utils.Addressables;
using Modules.Core.UI;
using Raldetra.Modules.Core.Addressables.Assets;
using Raldetra.Modules.Core.Modules.ReworkModules.Operations;
using Raldetra.Modules.Core.Ui.Scripts.Signals;
using Zenject;

namespace Modules.Core.Modules.Scripts.Loading
{
    [Serializable]
    [CreateAssetMenu(fileName = "LoaderConfigs", menuName = "Installers/LoaderConfigs", order = 801)]
    public class LoaderConfigs : ScriptableObjectInstaller, IOrder
    {
        [SerializeField, HideInInspector]
        private LoadingModuleConfig m_mainModuleConfig;
        [SerializeField, HideInInspector]
        [FormerlySerializedAs("m_configs")]
        private List<LoadingModuleConfig> m_configs;

        public List<LoadingModuleConfig> Configs => m_configs;
        /// <summary>
        /// Fixed order value reported through IOrder.
        /// </summary>
        public int Order => 100;

        public LoadingModuleConfig MainModuleConfig
        {
            get => m_mainModuleConfig;
            set => m_mainModuleConfig = value;
        }

        /// <summary>
        /// Resources.Load returns null unless an asset named exactly LoaderConfigs sits in a
        /// Resources folder.
        /// </summary>
        public static LoaderConfigs Load()
        {
            return Resources.Load<LoaderConfigs>(nameof(LoaderConfigs));
        }

        /// <summary>
        /// SubsystemRegistration is Unity's earliest runtime initialization stage, before the first
        /// scene loads, so the hook is attached before the project context installs.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void ProjectContextRegistration()
        {
            ProjectKernel.EditorPreInstall += OnPreInstallProjectContext;
        }

        private static void OnPreInstallProjectContext()
        {
            // Injection comes first because it supplies the installer's Container; InstallBindings
            // relies on it.
            var loaderConfigs = Load();
            ProjectContext.Instance.Container.Inject(loaderConfigs);
            loaderConfigs.InstallBindings();
        }

        public override void InstallBindings()
        {
            // Lets other services resolve this asset to read Configs and MainModuleConfig.
            Container.BindInstance(this);
            // Injection is deferred until the container is ready, which runs each config's
            // [Inject] Init and thus injects its validator.
            m_configs.ForEach(Container.QueueForInject);
            // Adds IStorage and User, which BindData in module installers resolve.
            MetaCoreInstaller.Install(Container);

            Container.Bind<ModulesContainer>().AsSingle();
            Container.Bind<ModulesController>().AsSingle();
            // NonLazy makes the container create ModulesLoader during startup even if nothing
            // requests it.
            Container.Bind<ModulesLoader>().AsSingle().NonLazy();
            Container.Bind<UILoadingAwaiter>().AsSingle();
            Container.Bind<AssetsProvider>().AsSingle();
            // Resolvable both as the concrete type and through each interface it implements.
            Container.BindInterfacesAndSelfTo<ModulesAppSubLoader>().AsSingle();

            // Factory generic arguments list the runtime parameters first, then the product, then
            // the factory type; here an operation is built from a string and module args.
            Container.BindFactory<string, BaseModule.AbstractArgs, ShowModuleOperation, ShowModuleOperation.Factory>();
            Container.BindFactory<Module, HideModuleOperation, HideModuleOperation.Factory>();
            Container.BindFactory<HideLoadingOperation, HideLoadingOperation.Factory>();
            // Must match LoadModuleByConfigCommand.Factory's parameter list exactly, or the
            // factory cannot be bound.
            Container.BindFactory<LoadingModuleConfig, bool, LoadModuleByConfigCommand, LoadModuleByConfigCommand.Factory>();
            Container.BindFactory<ModuleAssetReference, LoadModulePrefabCommand, LoadModulePrefabCommand.Factory>();
            Container.BindFactory<SceneLoadingSettings, LoadModuleSceneCommand, LoadModuleSceneCommand.Factory>();
            Container.BindFactory<PreloadAssetsCommand, PreloadAssetsCommand.Factory>();

            // In Zenject a signal must be declared in the container before SignalBus can fire or
            // subscribe to it.
            Container.DeclareSignal<ModuleShowed>();
            Container.DeclareSignal<ModuleHided>();
            Container.DeclareSignal<ModuleDestroyed>();
            Container.DeclareSignal<ShowModuleSignal>();
            Container.DeclareSignal<HideModuleSignal>();
            Container.DeclareSignal<CoinsAwaiter>();
            Container.DeclareSignal<StartHidePanelSignal>();
        }
    }
}
