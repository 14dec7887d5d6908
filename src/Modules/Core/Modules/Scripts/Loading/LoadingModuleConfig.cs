/*
 * Describes one loadable module. It holds an optional show validator, an optional installer, extra
 * config assets, a name, load-mode flags, scenes and an addressable prefab reference. When the
 * container injects the asset, Init injects the validator, so IsCanShow works with a fully
 * injected validator. InstallConfigs hands the extra configs to ConfigsInstaller, and
 * InstallBindings hands the container to the module's installer. LoadModuleByConfigCommand reads
 * Scenes and ModuleRef. FormerlySerializedAs keeps data saved under the old field names.
 */
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// Bit values start at 2: LoadOnStart is 2, UnloadOnHide is 4, All is 6, and 0 means
        /// neither.
        /// </summary>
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
        /// <summary>
        /// Example: mode All (6) gives 6 &amp; 2 = 2, so true; mode UnloadOnHide (4) gives 4 &amp;
        /// 2 = 0, so false.
        /// </summary>
        public bool LoadOnStart => (m_loadMode & Mode.LoadOnStart) != 0;

        public string Name => m_name;
        public Mode LoadMode => m_loadMode;
        /// <summary>
        /// Virtual, so a derived config can supply its scene list another way.
        /// </summary>
        public virtual List<SceneLoadingSettings> Scenes => m_scenes;

        /// <summary>
        /// False for an unset reference or one whose runtime key is not valid, and then no prefab
        /// step is queued.
        /// </summary>
        public bool IsAssetRefValid => m_moduleRef != null && m_moduleRef.RuntimeKeyIsValid();
        public ModuleAssetReference ModuleRef => m_moduleRef;

        public void InstallConfigs(DiContainer container)
        {
            Installers.ConfigsInstaller.InstallBindings(container, m_configs);
        }

        public void InstallBindings(DiContainer container)
        {
            // No installer means the module adds no bindings of its own.
            if (m_installer != null)
            {
                m_installer.InstallBindings(container);
            }
        }

        /// <summary>
        /// Zenject calls this when the asset is injected, such as through QueueForInject in
        /// LoaderConfigs.
        /// </summary>
        [Inject]
        protected virtual void Init(DiContainer container)
        {
            if (m_validator != null)
            {
                container.Inject(m_validator);
            }
        }

        private void OnValidate()
        {
        }

        public bool IsCanShow(BaseModule.AbstractArgs args)
        {
            // With no validator the module may always show.
            return m_validator == null || m_validator.CanShow(args);
        }
    }
}
