// Stand-in for UnityEngine.SceneManagement: named scenes that hold the root objects created while they
// are the scene for new objects; loading a scene makes it (its content is created by code: the start
// program or a SceneContext's installers, since engine scenes are not written), unloading destroys its
// roots. The DontDestroyOnLoad scene survives everything.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly SceneData m_data;
        internal Scene(SceneData data) => m_data = data;

        public string name => m_data?.Name;
        public bool IsValid() => m_data != null;
        public GameObject[] GetRootGameObjects() => m_data?.Roots.ToArray() ?? new GameObject[0];
        internal List<GameObject> Roots => m_data.Roots;

        public static bool operator ==(Scene a, Scene b) => a.m_data == b.m_data;
        public static bool operator !=(Scene a, Scene b) => a.m_data != b.m_data;
        public override bool Equals(object obj) => obj is Scene s && s == this;
        public override int GetHashCode() => m_data?.GetHashCode() ?? 0;
    }

    internal sealed class SceneData
    {
        public string Name;
        public int BuildIndex;
        public readonly List<GameObject> Roots = new List<GameObject>();
    }

    public static class SceneManager
    {
        private static readonly List<SceneData> s_scenes = new List<SceneData>();
        private static readonly SceneData s_dontDestroy = new SceneData { Name = "DontDestroyOnLoad", BuildIndex = -1 };
        private static readonly SceneData s_assets = new SceneData { Name = "<assets>", BuildIndex = -1 };
        private static SceneData s_active;
        private static SceneData s_loading;

        // Scenes the build knows, by build index (set by the start program).
        public static List<string> BuildScenes { get; } = new List<string>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        // What a scene holds is created by code: the start program and the game register builders by name.
        public static event Action<Scene> SceneContentRequested;

        public static int sceneCount => s_scenes.Count;

        internal static Scene SceneForNewObjects => new Scene(s_loading ?? s_active ?? (s_active = NewScene("Untitled")));

        /// <summary>
        /// Always true, and it stores whatever it gets, even an invalid or unloaded scene; Unity
        /// returns false for those.
        /// </summary>
        public static bool SetActiveScene(Scene scene) { s_active = scene.m_data; return true; }
        public static Scene GetSceneAt(int index) => new Scene(s_scenes[index]);
        public static Scene GetSceneByName(string name) => new Scene(s_scenes.FirstOrDefault(s => s.Name == name));
        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(s_scenes.FirstOrDefault(s => s.BuildIndex == buildIndex));

        public static Scene CreateScene(string name)
        {
            var data = NewScene(name);
            s_active ??= data;
            return new Scene(data);
        }

        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single) =>
            new AsyncOperation().CompleteNextFrame(() => Load(name, mode));

        public static AsyncOperation UnloadSceneAsync(string name) => UnloadSceneAsync(GetSceneByName(name));

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (scene.m_data == null || !s_scenes.Contains(scene.m_data))
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            if (s_scenes.Count == 1)
            {
                Debug.LogError($"Unloading the last loaded scene {scene.name} is not supported");
                return null;
            }
            return new AsyncOperation().CompleteNextFrame(() => Unload(scene.m_data));
        }

        internal static void MoveToDontDestroyOnLoad(GameObject root) => Move(root, s_dontDestroy);
        internal static void MoveToAssets(GameObject root) => Move(root, s_assets);

        internal static IEnumerable<GameObject> AllRootObjects() =>
            s_scenes.Append(s_dontDestroy).SelectMany(s => s.Roots).ToList();

        // Destroys every scene and object: a fresh engine for the next start or test.
        public static void Reset()
        {
            foreach (var root in AllRootObjects())
                Lifecycle.DestroyNow(root);
            s_scenes.Clear();
            s_active = null;
            BuildScenes.Clear();
            sceneLoaded = null;
            SceneContentRequested = null;
        }

        private static void Move(GameObject root, SceneData scene)
        {
            if (root.m_scene.m_data == scene)
                return;
            root.m_scene.Roots.Remove(root);
            root.m_scene = new Scene(scene);
            scene.Roots.Add(root);
        }

        private static SceneData NewScene(string name)
        {
            var data = new SceneData { Name = name, BuildIndex = BuildScenes.IndexOf(name) };
            s_scenes.Add(data);
            return data;
        }

        private static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var old in s_scenes.ToList())
                    Unload(old);
            // Any name makes a scene, even one that BuildScenes does not list, in which case its
            // build index is -1; Unity fails to load a scene missing from the build.
            var data = NewScene(name);
            var previous = s_loading;
            s_loading = data;
            try
            {
                SceneContentRequested?.Invoke(new Scene(data));
            }
            finally
            {
                s_loading = previous;
            }
            if (mode == LoadSceneMode.Single || s_active == null)
                s_active = data;
            sceneLoaded?.Invoke(new Scene(data), mode);
        }

        private static void Unload(SceneData scene)
        {
            foreach (var root in scene.Roots.ToList())
                Lifecycle.DestroyNow(root);
            s_scenes.Remove(scene);
            if (s_active == scene)
                s_active = s_scenes.FirstOrDefault();
        }
    }
}
