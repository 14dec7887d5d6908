// Stand-in for Zenject's installers: Installer<TDerived> (plain classes), MonoInstaller (components) and
// ScriptableObjectInstaller (assets). Container is injected; while a context or Installer.Install runs,
// an installer that was never injected (e.g. a prefab's installer called directly) uses the container
// being installed.
using UnityEngine;

namespace Zenject
{
    public interface IInstaller
    {
        bool IsEnabled { get; }
        void InstallBindings();
    }

    public abstract class InstallerBase : IInstaller
    {
        private DiContainer m_container;
        [Inject] protected DiContainer Container { get => m_container ?? DiContainer.Installing; set => m_container = value; }
        public virtual bool IsEnabled => true;
        public abstract void InstallBindings();
    }

    public abstract class Installer : InstallerBase { }

    public abstract class Installer<TDerived> : Installer where TDerived : Installer<TDerived>
    {
        public static void Install(DiContainer container) => DiContainer.RunInstalling(container, () => container.Instantiate<TDerived>().InstallBindings());
    }

    public class MonoInstallerBase : MonoBehaviour, IInstaller
    {
        private DiContainer m_container;
        [Inject] protected DiContainer Container { get => m_container ?? DiContainer.Installing; set => m_container = value; }
        public virtual bool IsEnabled => enabled;
        public virtual void InstallBindings() { }
    }

    public class MonoInstaller : MonoInstallerBase { }

    public class ScriptableObjectInstallerBase : ScriptableObject, IInstaller
    {
        private DiContainer m_container;
        [Inject] protected DiContainer Container { get => m_container ?? DiContainer.Installing; set => m_container = value; }
        public virtual bool IsEnabled => true;
        public virtual void InstallBindings() { }
    }

    public class ScriptableObjectInstaller : ScriptableObjectInstallerBase { }
}
