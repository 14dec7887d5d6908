// Stand-in for Zenject's contexts: Context, ProjectContext (the project container, made once from the
// "ProjectContext" prefab asset and kept across scenes), SceneContext (a scene's sub-container that
// injects the scene's objects) and ZenjectSceneLoader.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Zenject
{
    public abstract class Context : MonoBehaviour
    {
        [SerializeField] private List<ScriptableObjectInstaller> m_scriptableObjectInstallers = new List<ScriptableObjectInstaller>();
        [SerializeField] private List<MonoInstaller> m_monoInstallers = new List<MonoInstaller>();

        public abstract DiContainer Container { get; }

        // Scriptable-object installers, then mono installers; each list sorted by
        // an int Order (the game's IOrder, found by name) when its items have one, else in list order.
        protected void InstallInstallers(DiContainer container) => DiContainer.RunInstalling(container, () =>
        {
            foreach (var installer in Ordered(m_scriptableObjectInstallers))
            {
                container.Inject(installer);
                installer.InstallBindings();
            }
            foreach (var installer in Ordered(m_monoInstallers))
            {
                container.Inject(installer);
                installer.InstallBindings();
            }
        });

        /// <summary>
        /// OrderBy is stable, so items with equal Order values keep their list order. Zenject runs
        /// each list in list order without sorting.
        /// </summary>
        private static IEnumerable<T> Ordered<T>(IEnumerable<T> installers) where T : IInstaller =>
            (installers ?? Enumerable.Empty<T>()).Where(i => i is Object o && o != null && i.IsEnabled).OrderBy(i => OrderOf(i)).ToList();

        internal static int OrderOf(object item)
        {
            var property = item.GetType().GetInterfaces().Select(i => i.GetProperty("Order")).FirstOrDefault(p => p?.PropertyType == typeof(int));
            return property != null ? (int)property.GetValue(item) : 0;
        }

        protected static List<MonoBehaviour> InjectableBehaviours(IEnumerable<GameObject> roots) =>
            roots.SelectMany(r => r.GetComponentsInChildren(typeof(MonoBehaviour), true)).Cast<MonoBehaviour>()
                .Where(b => !(b is Context || b is MonoInstallerBase || b is MonoKernel)).ToList();

        // Zenject's ZenjectStateMachineBehaviourAutoInjecter: the state-machine behaviours of every Animator
        // in the trees (made from its controller now), to be injected before the Animator enters a state.
        internal static List<StateMachineBehaviour> StateBehaviours(IEnumerable<GameObject> roots) =>
            roots.SelectMany(r => r.GetComponentsInChildren(typeof(Animator), true)).Cast<Animator>()
                .SelectMany(a => a.GetBehaviours<StateMachineBehaviour>()).ToList();
    }

    public class ProjectContext : Context
    {
        public const string ProjectContextResourcePath = "ProjectContext";

        private static ProjectContext s_instance;
        private DiContainer m_container;

        public override DiContainer Container => m_container;
        public static bool HasInstance => s_instance != null;

        public static ProjectContext Instance => s_instance != null ? s_instance : CreateInstance();

        private static ProjectContext CreateInstance()
        {
            var prefab = Resources.Load<GameObject>(ProjectContextResourcePath);
            GameObject gameObject;
            if (prefab != null)
            {
                bool wasActive = prefab.activeSelf;
                prefab.SetActive(false);
                try { gameObject = Instantiate(prefab); }
                finally { prefab.SetActive(wasActive); }
                gameObject.name = "ProjectContext";
            }
            else
            {
                gameObject = new GameObject("ProjectContext");
                gameObject.SetActive(false);
            }
            DontDestroyOnLoad(gameObject);
            s_instance = gameObject.GetComponent<ProjectContext>() ?? gameObject.AddComponent<ProjectContext>();
            s_instance.Install();
            return s_instance;
        }

        private void Install()
        {
            m_container = new DiContainer { DefaultParent = transform };
            gameObject.AddComponent<ProjectKernel>().Kernel = m_container.Kernel;
            InjectableBehaviours(new[] { gameObject }).ForEach(m_container.QueueForInject);
            StateBehaviours(new[] { gameObject }).ForEach(m_container.QueueForInject);
            m_container.Bind(typeof(Context), typeof(ProjectContext)).FromInstance(this);
            m_container.Bind<ZenjectSceneLoader>().AsSingle();
            SignalBusInstaller.Install(m_container);
            ProjectKernel.Install(m_container, () => InstallInstallers(m_container));
            m_container.FinishInstall();
            gameObject.SetActive(true);
            m_container.Kernel.Initialize();
        }
    }

    public class SceneContext : Context
    {
        public static Action<DiContainer> ExtraBindingsInstallMethod;

        [SerializeField] private bool m_autoRun = true;
        private DiContainer m_container;

        public override DiContainer Container => m_container;
        public bool HasInstalled { get; private set; }

        private void Awake()
        {
            if (m_autoRun)
                Run();
        }

        public void Run()
        {
            if (HasInstalled)
                throw new ZenjectException($"SceneContext '{name}' has already run");
            HasInstalled = true;
            m_container = ProjectContext.Instance.Container.CreateSubContainer();
            m_container.DefaultParent = null;
            m_container.Kernel.Detach();
            (GetComponent<SceneKernel>() ?? gameObject.AddComponent<SceneKernel>()).Kernel = m_container.Kernel;
            var scene = gameObject.scene;
            var roots = scene.IsValid() ? scene.GetRootGameObjects() : new[] { transform.root.gameObject };
            var injectables = InjectableBehaviours(roots);
            var stateBehaviours = StateBehaviours(roots);
            m_container.Bind(typeof(Context), typeof(SceneContext)).FromInstance(this);
            var extra = ExtraBindingsInstallMethod;
            ExtraBindingsInstallMethod = null;
            DiContainer.RunInstalling(m_container, () => extra?.Invoke(m_container));
            InstallInstallers(m_container);
            injectables.ForEach(m_container.QueueForInject);
            stateBehaviours.ForEach(m_container.QueueForInject);
            m_container.FinishInstall();
            m_container.Kernel.Initialize();
        }
    }

    // Extra bindings go to the SceneContext of the scene being loaded (it runs them before its installers).
    public class ZenjectSceneLoader
    {
        public AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode loadMode = LoadSceneMode.Single, Action<DiContainer> extraBindings = null)
        {
            SceneContext.ExtraBindingsInstallMethod = extraBindings;
            return SceneManager.LoadSceneAsync(sceneName, loadMode);
        }
    }
}
