/*
 * Binds each ScriptableObject in an inspector array into a Zenject container under its concrete
 * runtime type, as one shared instance, and queues it for injection. The static overload is shared
 * with LoadingModuleConfig.InstallConfigs, which passes a module's own configs.
 */
using UnityEngine;
using Zenject;

namespace Modules.Core.Modules.Scripts.Installers
{
    [CreateAssetMenu(menuName = "Installers/ConfigsInstaller", fileName = "ConfigsInstaller")]
    public class ConfigsInstaller : ScriptableObjectInstaller
    {
        [SerializeField] private ScriptableObject[] m_configs;

        public override void InstallBindings()
        {
            InstallBindings(Container, m_configs);
        }

        public static void InstallBindings(DiContainer container, ScriptableObject[] configs)
        {
            // A null array is treated as empty, so an unset field installs nothing.
            foreach (var config in configs ?? new ScriptableObject[0])
            {
                // Binding uses GetType(), so consumers must ask for the concrete type; two assets
                // of one type give two bindings for the same contract.
                container.Bind(config.GetType()).FromInstance(config).AsSingle();
                container.QueueForInject(config);
            }
        }
    }
}
