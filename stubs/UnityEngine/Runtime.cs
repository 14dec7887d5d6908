// Stand-in for Unity's runtime statics: Time (driven by PlayerLoop), Debug (to standard output),
// Application (platform, data folder, OpenURL and a change of the target frame rate logged), attributes, and the simple engine components
// that only keep their values (Camera, Renderer, Sprite, Canvas); colliders are in Physics.cs.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = PlayerLoop.DefaultFrame;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Moves only when Advance runs, so it stands still within a frame, unlike Unity's real
        /// clock.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            // A value set from outside is overwritten each frame with the scaled frame time, so
            // the fixed step follows the frame; in Unity it stays as set.
            fixedDeltaTime = deltaTime;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true; Unity gives true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => true;
        public static event Action<string, LogType> Logged;

        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        public static void LogError(object message) => Write(message, LogType.Error);
        public static void LogException(Exception exception) => Write(exception, LogType.Exception);

        private static void Write(object message, LogType type)
        {
            var text = type == LogType.Log ? $"{message}" : $"[{type}] {message}";
            Console.WriteLine(text);
            Logged?.Invoke(text, type);
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        private static string s_persistentDataPath;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static string identifier { get; set; } = "com.raldetra.game";
        public static string bundleIdentifier => identifier;
        public static string version { get; set; } = "1.0";
        private static int s_targetFrameRate = -1;

        // A change of the target frame rate is logged, so a person sees what the game chose.
        public static int targetFrameRate
        {
            get => s_targetFrameRate;
            set
            {
                if (value != s_targetFrameRate)
                    Debug.Log($"[Application] targetFrameRate {value}");
                s_targetFrameRate = value;
            }
        }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string operatingSystem { get; set; } = "Android OS 13 / API-33";

        public static string persistentDataPath
        {
            get => s_persistentDataPath ??= Path.Combine(Path.GetTempPath(), "game-data");
            set => s_persistentDataPath = value;
        }

        // The device's advertising identifier, as the device tells it (a new one each start of the player).
        public static string AdvertisingIdentifier { get; set; } = Guid.NewGuid().ToString();

        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback callback)
        {
            callback(AdvertisingIdentifier, AdvertisingIdentifier != null, AdvertisingIdentifier == null ? "not available" : null);
            return true;
        }

        /// <summary>
        /// Only logs; no page is opened.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log($"[Application] OpenURL {url}");
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8f) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad, AfterAssembliesLoaded, BeforeSplashScreen, SubsystemRegistration }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) => this.loadType = loadType;
        public RuntimeInitializeLoadType loadType { get; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = type.Name;
            Lifecycle.Method(type, "Awake")?.Invoke(instance, null);
            Lifecycle.Method(type, "OnEnable")?.Invoke(instance, null);
            return instance;
        }

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }

    public sealed class Sprite : Object { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first Camera found, whatever its tag; Unity looks for an enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
        public static Camera[] allCameras => FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
    }

    public class Renderer : Component
    {
        public Material[] m_Materials = { new Material(null) };

        public bool enabled { get; set; } = true;
        /// <summary>
        /// A box at the position, sized by the lossy scale rather than by the mesh or sprite as in
        /// Unity.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set => m_Materials = new[] { value }; }
        /// <summary>
        /// Gives the shared material itself; Unity makes the renderer its own copy on first read,
        /// so here a change reaches every renderer sharing it.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
        public Material[] sharedMaterials { get => m_Materials; set => m_Materials = value; }
        public Material[] materials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])value.Clone(); }
    }

    public sealed class Canvas : Behaviour
    {
        [SerializeField] private Camera m_Camera;
        public Camera worldCamera { get => m_Camera; set => m_Camera = value; }
    }
}
