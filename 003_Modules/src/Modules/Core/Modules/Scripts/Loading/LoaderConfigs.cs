using System;
using System.Collections.Generic;
using Raldetra.Core.Interfaces;
using UnityEngine;
using UnityEngine.Serialization;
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

        public List<LoadingModuleConfig> Configs => default;
        public int Order => default;

        public LoadingModuleConfig MainModuleConfig
        {
            get => default;
            set { }
        }

        public static LoaderConfigs Load()
        {
            return default;
        }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void ProjectContextRegistration()
        {
        }

        private static void OnPreInstallProjectContext()
        {
        }

        public override void InstallBindings()
        {
        }
    }
}
