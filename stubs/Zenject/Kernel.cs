// Stand-in for Zenject's kernel (InitializableManager, DisposableManager) and its
// MonoKernel components (ProjectKernel, SceneKernel) that the engine's player loop drives by name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    internal sealed class Kernel
    {
        private readonly List<object> m_items = new List<object>();
        private readonly HashSet<object> m_known = new HashSet<object>(ReferenceEqualityComparer.Instance);
        private readonly List<IInitializable> m_pending = new List<IInitializable>();
        private readonly List<Kernel> m_children = new List<Kernel>();
        private Kernel m_parent;

        // A bare sub-container's kernel is disposed with its parent's until a context drives it (Detach).
        public Kernel(Kernel parent)
        {
            m_parent = parent;
            parent?.m_children.Add(this);
        }

        public bool Initialized { get; private set; }
        public bool Disposed { get; private set; }

        public void Detach()
        {
            m_parent?.m_children.Remove(this);
            m_parent = null;
        }

        public void Add(object instance)
        {
            if (Disposed || !(instance is IInitializable || instance is IDisposable || instance is ILateDisposable) || !m_known.Add(instance))
                return;
            m_items.Add(instance);
            if (instance is IInitializable initializable && Initialized)
                Safe(initializable.Initialize);
            else if (instance is IInitializable pending)
                m_pending.Add(pending);
        }

        // Those bound as IInitializable run first, in binding order; the others in the order they were made.
        public void Prioritize(IEnumerable<object> first)
        {
            var ordered = first.OfType<IInitializable>().Where(m_pending.Contains).Distinct().ToList();
            m_pending.RemoveAll(ordered.Contains);
            m_pending.InsertRange(0, ordered);
        }

        public void Initialize()
        {
            Initialized = true;
            while (m_pending.Count > 0)
            {
                var next = m_pending[0];
                m_pending.RemoveAt(0);
                Safe(next.Initialize);
            }
        }

        public void Dispose()
        {
            if (Disposed)
                return;
            Disposed = true;
            m_children.ToList().ForEach(child => child.Dispose());
            m_items.OfType<IDisposable>().ToList().ForEach(d => Safe(d.Dispose));
            m_items.OfType<ILateDisposable>().ToList().ForEach(d => Safe(d.LateDispose));
            Detach();
        }

        /// <summary>
        /// A failure is logged and the remaining items still run. Zenject also logs a failed
        /// dispose, but a failing Initialize there throws a ZenjectException instead of being
        /// logged.
        /// </summary>
        private static void Safe(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public abstract class MonoKernel : MonoBehaviour
    {
        internal Kernel Kernel;

        private void OnDestroy() => Kernel?.Dispose();
    }

    public class SceneKernel : MonoKernel { }

    // The maker's fork adds EditorPreInstall (raised first while the project context installs) and
    // InstallProjectModule, with which such hooks add an Installer<T> to the project container.
    public class ProjectKernel : MonoKernel
    {
        private static readonly List<Type> s_pending = new List<Type>();
        private static DiContainer s_installing;

        public static event Action EditorPreInstall;

        static ProjectKernel() => PlayerLoop.Resetting += () =>
        {
            EditorPreInstall = null;
            s_pending.Clear();
        };

        public static void InstallProjectModule<TInstaller>(bool option) where TInstaller : IInstaller
        {
            var target = s_installing ?? (ProjectContext.HasInstance ? ProjectContext.Instance.Container : null);
            if (target == null)
            {
                s_pending.Add(typeof(TInstaller));
                return;
            }
            DiContainer.RunInstalling(target, () => ((IInstaller)target.Instantiate(typeof(TInstaller))).InstallBindings());
            if (s_installing == null)
                target.ResolveRoots();
        }

        internal static void Install(DiContainer container, Action installRest)
        {
            s_installing = container;
            try
            {
                foreach (var type in s_pending.ToList())
                    DiContainer.RunInstalling(container, () => ((IInstaller)container.Instantiate(type)).InstallBindings());
                s_pending.Clear();
                EditorPreInstall?.Invoke();
                installRest();
            }
            finally
            {
                s_installing = null;
            }
        }
    }
}
