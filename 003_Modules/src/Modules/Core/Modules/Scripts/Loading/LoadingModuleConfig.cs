using System;
using System.Collections.Generic;
using Raldetra.Core.ExtendedTypes;
using Modules.Core.Modules.Scripts.Model.Common;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.Utils.Addressables;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Modules.Core.Modules.Scripts.Loading
{
    [Serializable]
    [CreateAssetMenu(fileName = "LoadingModuleConfig", menuName = "Installers/LoadingModuleConfig", order = 801)]
    public class LoadingModuleConfig : ScriptableObject
    {
        [Flags]
        public enum Mode
        {
            LoadOnStart = 1 << 1,
            UnloadOnHide = 1 << 2,
            All = LoadOnStart | UnloadOnHide,
        }

        [SerializeField, FormerlySerializedAs("show_validator")] private ModuleShowValidator m_validator;
        [SerializeField, FormerlySerializedAs("scriptable_installer")] private ScriptableModuleInstaller m_installer;
        [SerializeField] private ScriptableObject[] m_configs;
        [SerializeField, FormerlySerializedAs("module_name")] private string m_name;
        [SerializeField] private Mode m_loadMode;
        [SerializeField] protected List<SceneLoadingSettings> m_scenes;
        [SerializeField, FormerlySerializedAs("moduleRef")] private ModuleAssetReference m_moduleRef;
        public bool LoadOnStart => default;

        public string Name => default;
        public Mode LoadMode => default;
        public virtual List<SceneLoadingSettings> Scenes => default;

        public bool IsAssetRefValid => default;
        public ModuleAssetReference ModuleRef => default;

        public void InstallConfigs(DiContainer container)
        {
        }

        public void InstallBindings(DiContainer container)
        {
        }

        [Inject]
        protected virtual void Init(DiContainer container)
        {
        }

        private void OnValidate()
        {
        }

        public bool IsCanShow(BaseModule.AbstractArgs args)
        {
            return default;
        }
    }
}
