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
        }

        public static void InstallBindings(DiContainer container, ScriptableObject[] configs)
        {
        }
    }
}
