/*
 * Keeps a registry of module records, each pairing a module with its view and UI, indexed four
 * ways: a list in registration order, a map by module, a map by type name and a map from DI
 * container to module. AddModuleFromContainer chooses between the name map and the DI-container
 * map depending on whether the container binds Module itself, and RemoveContainer reverses
 * whichever choice was made. Lookups by name use either a linear scan of the list or the name map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.ReworkModules.Ui;
using Modules.Core.Modules.Scripts.ReworkModules.View;
using UnityEngine;
using Zenject;

namespace Modules.Core.Modules.Scripts.ReworkModules
{
    public class ModulesContainer
    {
        public int ModuleContainersCount => m_moduleContainers.Count;

        /// <summary>
        /// Holds every registered record in insertion order; GetActiveModule and
        /// GetModulesRealisation follow this order.
        /// </summary>
        private readonly List<Container> m_moduleContainers = new List<Container>();
        private readonly Dictionary<string, Container> m_moduleNameContainerMap = new Dictionary<string, Container>();
        private readonly Dictionary<Module, Container> m_moduleContainerMap = new Dictionary<Module, Container>();
        /// <summary>
        /// Only filled for containers with no Module binding of their own, so those modules are
        /// never in the name map.
        /// </summary>
        private readonly Dictionary<DiContainer, Module> m_sceneContextModules = new Dictionary<DiContainer, Module>();
        
        /// <summary>
        /// Each Dictionary.Add throws on a duplicate key, so registering the same module or type
        /// name twice fails partway, after the list may already have grown.
        /// </summary>
        internal void AddModuleFromContainer(DiContainer container, Container modulesContainer)
        {
            if (!container.HasBinding<Module>())
            {
                m_sceneContextModules.Add(container, modulesContainer.Module);
                m_moduleContainers.Add(modulesContainer);
                m_moduleContainerMap.Add(modulesContainer.Module, modulesContainer);
            }
            else
            {
                m_moduleContainers.Add(modulesContainer);
                m_moduleNameContainerMap.Add(modulesContainer.Module.TypeName, modulesContainer);
                m_moduleContainerMap.Add(modulesContainer.Module, modulesContainer);
            }
        }

        /// <summary>
        /// The DI container must already be registered: on the first branch an unknown module makes
        /// the map indexer throw.
        /// </summary>
        internal void RemoveContainer(DiContainer container)
        {
            if (!m_sceneContextModules.ContainsKey(container))
            {
                var module = GetModule(container);
                m_moduleContainers.Remove(m_moduleContainerMap[module]);
                m_moduleContainerMap.Remove(module);
                m_moduleNameContainerMap.Remove(module.TypeName);
            }
            else
            {
                m_moduleContainers.Remove(m_moduleContainerMap[m_sceneContextModules[container]]);
                m_moduleContainerMap.Remove(m_sceneContextModules[container]);
                m_sceneContextModules.Remove(container);
            }
        }

        /// <summary>
        /// Scans the list, so this also finds modules registered through the DI-container branch,
        /// which GetContainer(string) would not; returns null when nothing matches.
        /// </summary>
        public Module TryGetModule(string moduleName)
        {
            return TryGetContainer(moduleName)?.Module;
        }

        private Container TryGetContainer(string moduleName)
        {
            return m_moduleContainers.FirstOrDefault(container => container.Module.TypeName == moduleName);
        }

        /// <summary>
        /// Returns the first showing module in registration order, or null if none is showing.
        /// </summary>
        public Module GetActiveModule()
        {
            return m_moduleContainers.Find(c => c.Module.IsShowed.Value)?.Module;
        }

        public Module GetModule(string moduleName)
        {
            return GetContainer(moduleName).Module;
        }

        public Container GetContainer(string moduleName)
        {
            return GetInternal(moduleName, k => m_moduleNameContainerMap[k]);
        }

        public Container GetContainer(Module module)
        {
            return m_moduleContainerMap[module];
        }

        /// <summary>
        /// The query is lazy, so it reflects the list as it is when enumerated, not when called.
        /// </summary>
        public IEnumerable<T> GetModulesRealisation<T>()
        {
            return m_moduleContainers
                .Select(m => m.Module)
                .Where(m => m is T)
                .Cast<T>();
        }

        /// <summary>
        /// Resolving Module from the DI container throws if it has no such binding; a resolved but
        /// unregistered module gives null.
        /// </summary>
        public Module GetModule(DiContainer container)
        {
            var module = container.Resolve<Module>();
            return m_moduleContainerMap.ContainsKey(module)
                ? module
                : null;
        }

        /// <summary>
        /// Wraps a lookup so that any failure is logged and rethrown with diagnostics.
        /// </summary>
        private T GetInternal<T>(string moduleName, Func<string, T> tryGetFunc) where T: class
        {
            T result = default(T);

            try
            {
                result = tryGetFunc(moduleName);
            }
            catch (Exception e)
            {
                string message = " Failed get value " + typeof(T) + " from container with key name " + moduleName 
                           + ". Container keys count is " + m_moduleNameContainerMap.Count 
                           + ". Container modules count is " + m_moduleContainers.Count;

                // For a module added through the DI-container branch, this check succeeds while
                // the name-map check below does not, which points to that registration path.
                if (m_moduleContainers.Exists(c => c.Module.TypeName == moduleName))
                {
                    message += " Module exists with type name " + moduleName;
                }

                if (m_moduleNameContainerMap.ContainsKey(moduleName))
                {
                    message += " M_NameContainer contains key " + moduleName;
                    message += " M_containerName type is " + m_moduleNameContainerMap[moduleName].GetType();
                }

                message += " M_containers contains view for " + moduleName + " " +
                           m_moduleContainers.Exists(c => c.Module.TypeName == moduleName && c.View != null);
                
                UnityEngine.Debug.LogError(message);
                
                throw new Exception(message);
            }

            return result;
        }
    }

    /// <summary>
    /// Properties are only set in the constructor, so a record never changes after creation; View
    /// may be null.
    /// </summary>
    public class Container
    {
        public Container(Module module, ModuleViewBase view, DependedUiBase ui)
        {
            Module = module;
            View = view;
            Ui = ui;
        }

        public Module Module { get; private set; }
        public ModuleViewBase View { get; private set; }
        public DependedUiBase Ui { get; private set; }
    }
}
