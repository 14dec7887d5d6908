/*
 * Zenject installer asset that instantiates each stored prefab installer through the container and
 * runs its bindings. Order 101 places it in IOrder sorting.
 */
using System;
using System.Collections.Generic;
using Raldetra.Core.Interfaces;
using Raldetra.Utils.Exceptions;
using UnityEngine;
using Zenject;

namespace Raldetra.Modules.Core.Loading
{
    [Serializable]
    public class CoreLoaderConfigs : ScriptableObjectInstaller, IOrder
    {
        public int Order => 101;

        /// <summary>
        /// Always throws, so an instance must be installed manually.
        /// </summary>
        public static CoreLoaderConfigs Load() 
            => throw new RaldetraException($"Install '{nameof(CoreLoaderConfigs)}' manually. Run CoreLoader Generator");

        /// <summary>
        /// Serialized but hidden from the inspector.
        /// </summary>
        [SerializeField, HideInInspector] private List<MonoInstaller> m_prefabInstallers;

        public List<MonoInstaller> PrefabInstallers => m_prefabInstallers;

        public override void InstallBindings()
        {
            foreach (var installer in PrefabInstallers)
                Container.InstantiatePrefabForComponent<MonoInstaller>(installer).InstallBindings();
        }
    }
}
