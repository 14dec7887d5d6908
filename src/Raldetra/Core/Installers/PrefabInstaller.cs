/*
 * Instantiates a prefab through the container, so its injections resolve, and binds the resulting
 * component as a singleton. The generic subclass does this for a prefab set in the inspector.
 */
using UnityEngine;
using Zenject;

namespace Raldetra.Core.Installers {
    public abstract class PrefabInstaller : MonoInstaller {
        protected TComponent BindPrefab<TComponent>(TComponent prefab) where TComponent : MonoBehaviour {
            var component = Container.InstantiatePrefabForComponent<TComponent>(prefab);
            // Binds the instance under its own type and all of its interfaces.
            Container.BindInterfacesAndSelfTo<TComponent>().FromInstance(component).AsSingle().NonLazy();
            return component;
        }

        public static void BindPrefab<TComponent>(DiContainer container, TComponent prefab) where TComponent : MonoBehaviour {
            var component = container.InstantiatePrefabForComponent<TComponent>(prefab);
            // Unlike the instance overload, this binds only the concrete type, not its interfaces.
            container.Bind<TComponent>().FromInstance(component).AsSingle().NonLazy();
        }
    }

    public abstract class PrefabInstaller<T> : PrefabInstaller where T : MonoBehaviour {
        [SerializeField] private T m_prefab;

        // The instance made from the prefab.
        protected T Instance { get; private set; }

        public override void InstallBindings() {
            Instance = BindPrefab(m_prefab);
        }
    }
}
