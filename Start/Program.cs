// The start: plays the Unity player's part. It calls the [RuntimeInitializeOnLoadMethod] hooks,
// creates the ProjectContext from its asset, builds the start scene (its SceneContext and the objects
// on it), sets what the device would tell, then runs the player loop on typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace Start
{
    public static class Program
    {
        public const string StartScene = "Core.DevCommon.AssetLoaderTest";

        // The scenes of the build, by build index: the start scene, then the scenes that modules load.
        private static readonly string[] s_buildScenes = { StartScene, "GameCore" };

        // The objects the start scene holds, by their prefab in Assets/, and the plain ones it creates.
        private static readonly string[] s_startScenePrefabs = { "CoreLoader" };
        private static readonly Type[] s_startSceneObjects = { typeof(UsingExample), typeof(InstallReffererBridge) };

        public static int Main(string[] args)
        {
            var options = args.ToList();
            string Option(string name)
            {
                int index = options.IndexOf(name);
                if (index < 0 || index + 1 >= options.Count)
                    return null;
                var value = options[index + 1];
                options.RemoveRange(index, 2);
                return value;
            }

            var platform = Option("--platform");
            var data = Option("--data") ?? Path.Combine(Directory.GetCurrentDirectory(), "save");
            var input = options.Count > 0 ? new StreamReader(options[0]) : Console.In;

            Boot(data, platform == null ? RuntimePlatform.Android : Enum.Parse<RuntimePlatform>(platform));
            Commands.Run(input, Console.Out);
            return 0;
        }

        public static void Boot(string persistentDataPath, RuntimePlatform platform = RuntimePlatform.Android)
        {
            PlayerLoop.Reset();
            Application.platform = platform;
            Application.operatingSystem = platform == RuntimePlatform.IPhonePlayer ? "iOS 17.0" : "Android OS 13 / API-33";
            Application.persistentDataPath = persistentDataPath;
            Directory.CreateDirectory(persistentDataPath);

            SceneManager.BuildScenes.AddRange(s_buildScenes);
            SceneManager.SceneContentRequested += scene =>
            {
                new GameObject("Main Camera").AddComponent<Camera>();
                new GameObject("SceneContext").AddComponent<SceneContext>();
            };
            RunInitializeHooks(RuntimeInitializeLoadType.SubsystemRegistration, RuntimeInitializeLoadType.AfterAssembliesLoaded,
                RuntimeInitializeLoadType.BeforeSplashScreen, RuntimeInitializeLoadType.BeforeSceneLoad);

            var scene = SceneManager.CreateScene(StartScene);
            SceneManager.SetActiveScene(scene);
            foreach (var prefab in s_startScenePrefabs)
                UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefab)).name = prefab;
            foreach (var type in s_startSceneObjects)
                new GameObject(type.Name).AddComponent(type);
            new GameObject("SceneContext").AddComponent<SceneContext>();

            RunInitializeHooks(RuntimeInitializeLoadType.AfterSceneLoad);
            // The app has the focus as it starts: Unity tells the behaviours there are.
            foreach (var behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
                Commands.Call(behaviour, "OnApplicationFocus", true);
        }

        private static void RunInitializeHooks(params RuntimeInitializeLoadType[] loadTypes)
        {
            var hooks = typeof(Program).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(m => (method: m, attribute: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(h => h.attribute != null && loadTypes.Contains(h.attribute.loadType))
                .OrderBy(h => Array.IndexOf(loadTypes, h.attribute.loadType))
                .ToList();
            foreach (var hook in hooks)
                hook.method.Invoke(null, null);
        }
    }
}
