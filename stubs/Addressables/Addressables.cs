// Stand-in for Unity Addressables' static API (UnityEngine.AddressableAssets.Addressables): loads and
// instantiates assets by runtime key through the engine stand-in's asset database; handles complete on a
// later frame. The catalogue, Assets/AddressablesCatalog.json, maps each runtime key (a GUID or a plain name)
// to {"asset": "FileKey", "type": "Full.Type.Name"} (the asset's type, or the component its prefab carries;
// both optional; a plain string value is the file key). A key not in it is an asset file key itself. A key
// with no file gives a blank placeholder: for a GameObject, an object carrying the entry's component.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine.ResourceManagement;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    public interface IKeyEvaluator
    {
        object RuntimeKey { get; }
    }

    public class InvalidKeyException : Exception
    {
        public InvalidKeyException(object key, Type type) : base($"No asset for Key={key}, Type={type}") { }
    }

    public static class Addressables
    {
        public const string CatalogName = "AddressablesCatalog";

        private static readonly Dictionary<GameObject, HandleOperation> s_instances = new Dictionary<GameObject, HandleOperation>(ReferenceEqualityComparer.Instance);
        private static readonly Dictionary<(string, Type), Object> s_blanks = new Dictionary<(string, Type), Object>();
        private static Dictionary<string, (string asset, string type)> s_catalog;
        private static string s_catalogRoot;

        static Addressables() => PlayerLoop.Resetting += () =>
        {
            s_instances.Clear();
            s_blanks.Clear();
            s_catalog = null;
        };

        public static ResourceManager ResourceManager { get; } = new ResourceManager();

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            var name = KeyOf(key);
            return new AsyncOperationHandle<TObject>(HandleOperation.Later($"LoadAssetAsync<{typeof(TObject).Name}>({name})",
                () => LoadAsset(name, typeof(TObject)) ?? throw new InvalidKeyException(name, typeof(TObject))));
        }

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent = null, bool instantiateInWorldSpace = false, bool trackHandle = true) =>
            Instantiate(key, parent, null);

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Vector3 position, Quaternion rotation, Transform parent = null, bool trackHandle = true) =>
            Instantiate(key, parent, (position, rotation));

        private static AsyncOperationHandle<GameObject> Instantiate(object key, Transform parent, (Vector3 position, Quaternion rotation)? pose)
        {
            var name = KeyOf(key);
            HandleOperation operation = null;
            operation = HandleOperation.Later($"InstantiateAsync({name})", () =>
            {
                var prefab = (GameObject)LoadAsset(name, typeof(GameObject)) ?? throw new InvalidKeyException(name, typeof(GameObject));
                var instance = pose == null ? Object.Instantiate(prefab, parent) : Object.Instantiate(prefab, pose.Value.position, pose.Value.rotation, parent);
                s_instances[instance] = operation;
                return instance;
            });
            return new AsyncOperationHandle<GameObject>(operation);
        }

        // Loaded assets stay in the asset database; releasing an instantiation's handle destroys the instance.
        public static void Release(AsyncOperationHandle handle)
        {
            var operation = handle.m_Operation;
            if (operation == null || operation.Released)
            {
                Debug.LogWarning("[Addressables] Release of an invalid operation handle");
                return;
            }
            if (--operation.References > 0)
                return;
            operation.Released = true;
            if (operation.Result is GameObject go && s_instances.TryGetValue(go, out var owner) && owner == operation)
            {
                s_instances.Remove(go);
                Object.Destroy(go);
            }
        }

        // Destroys an instance made by InstantiateAsync; false (and nothing done) for any other object.
        public static bool ReleaseInstance(GameObject instance)
        {
            if (instance is null || !s_instances.TryGetValue(instance, out var operation))
                return false;
            s_instances.Remove(instance);
            operation.Released = true;
            Object.Destroy(instance);
            return true;
        }

        internal static string KeyOf(object key) => key is IKeyEvaluator evaluator ? evaluator.RuntimeKey?.ToString() : key?.ToString();

        // The asset of a runtime key as the asked type (see the top of this file), or null.
        internal static Object LoadAsset(string key, Type requested)
        {
            if (string.IsNullOrEmpty(key))
                return null;
            var entry = Entry(key);
            var file = entry?.asset ?? key;
            var entryType = entry?.type == null ? null : AssetDatabase.FindType(entry.Value.type);
            Type type;
            if (entryType != null && (requested.IsAssignableFrom(entryType) || requested == typeof(GameObject) && typeof(Component).IsAssignableFrom(entryType)))
                type = entryType;
            else if (requested.IsInterface || requested == typeof(Object) || requested == typeof(object))
                type = entryType ?? AssetDatabase.Load(file, null)?.GetType() ?? typeof(GameObject);
            else
                type = requested;
            return As(AssetDatabase.LoadOrPlaceholder(file, type) ?? Blank(file, type), requested);
        }

        private static Object As(Object asset, Type requested)
        {
            // A prefab is its GameObject, whatever component the catalogue names for it.
            if (asset is Component main && requested == typeof(Object))
                return main.gameObject;
            if (asset == null || requested.IsInstanceOfType(asset))
                return asset;
            if (asset is Component component && requested == typeof(GameObject))
                return component.gameObject;
            if (asset is GameObject go && (typeof(Component).IsAssignableFrom(requested) || requested.IsInterface))
                return go.GetComponent(requested);
            return null;
        }

        // Art and sound with no file (a Sprite, an AudioClip): a blank object of that engine type.
        private static Object Blank(string file, Type type)
        {
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || typeof(Component).IsAssignableFrom(type)
                || typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(GameObject) || type.GetConstructor(Type.EmptyTypes) == null)
                return null;
            if (!s_blanks.TryGetValue((file, type), out var blank))
            {
                blank = (Object)Activator.CreateInstance(type);
                blank.name = Path.GetFileName(file);
                s_blanks[(file, type)] = blank;
            }
            return blank;
        }

        private static (string asset, string type)? Entry(string key)
        {
            var root = AssetDatabase.Root;
            if (s_catalog == null || s_catalogRoot != root)
            {
                s_catalogRoot = root;
                s_catalog = new Dictionary<string, (string, string)>();
                var file = AssetDatabase.FindFile(CatalogName);
                if (file != null)
                    foreach (var property in JObject.Parse(File.ReadAllText(file)).Properties())
                        s_catalog[property.Name] = property.Value is JObject entry ? ((string)entry["asset"], (string)entry["type"]) : ((string)property.Value, null);
            }
            return s_catalog.TryGetValue(key, out var found) ? found : null;
        }
    }
}
