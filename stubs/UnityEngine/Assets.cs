// Stand-in for Unity's asset database, Resources, Instantiate's copying, JsonUtility and PlayerPrefs.
// An asset is a JSON file under Assets/ named after its key: a ScriptableObject is {"$type": ..., fields},
// a prefab is {"name", "active", "layer", "position", "components": {type: {fields}}, "children": [...]}.
// A field that refers to another asset holds that asset's name (or, in a prefab, the path of an object
// of the same tree). Loading a prefab fills what Unity's serializer would never leave null (see Fill).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class AssetDatabase
    {
        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
        private static string s_root;
        private static GameObject s_prefabHolder;

        public static string Root
        {
            get => s_root ??= Path.Combine(AppContext.BaseDirectory, "Assets");
            set { s_root = value; s_loaded.Clear(); }
        }

        internal static Transform PrefabHolder
        {
            get
            {
                if (s_prefabHolder == null)
                {
                    s_prefabHolder = new GameObject("<assets>");
                    SceneManager.MoveToAssets(s_prefabHolder);
                    s_prefabHolder.SetActive(false);
                }
                return s_prefabHolder.transform;
            }
        }

        // Unloads every asset: ScriptableObjects get OnDisable, as Unity gives them when unloaded.
        internal static void Forget()
        {
            foreach (var asset in s_loaded.Values.OfType<ScriptableObject>())
                Lifecycle.Method(asset.GetType(), "OnDisable")?.Invoke(asset, null);
            s_loaded.Clear();
            Lifecycle.DestroyNow(s_prefabHolder);
            s_prefabHolder = null;
        }

        /// <summary>
        /// A key with no file at its exact path falls back to the first file of the same name found
        /// anywhere under Root, so "Sprites/Hero" can load "Assets/Art/Hero.json". Unity's
        /// Resources.Load finds an asset only by its exact path under a Resources folder.
        /// </summary>
        public static string FindFile(string key)
        {
            var name = key.Replace('\\', '/');
            var direct = Path.Combine(Root, name + ".json");
            if (File.Exists(direct))
                return direct;
            if (!Directory.Exists(Root))
                return null;
            var fileName = Path.GetFileName(name) + ".json";
            return Directory.EnumerateFiles(Root, fileName, SearchOption.AllDirectories).FirstOrDefault();
        }

        // Loads the asset of this key as the asked type, or null when there is no file.
        public static Object Load(string key, Type type)
        {
            if (string.IsNullOrEmpty(key))
                return null;
            if (!s_loaded.TryGetValue(key, out var asset))
            {
                var file = FindFile(key);
                if (file == null)
                    return null;
                var json = JObject.Parse(File.ReadAllText(file));
                asset = json["$type"] != null ? LoadScriptable(json, key) : LoadPrefab(json);
                s_loaded[key] = asset;
            }
            return AsType(asset, type);
        }

        // Like Load, but a key with no file gives a blank placeholder of the asked type.
        public static Object LoadOrPlaceholder(string key, Type type)
        {
            var asset = Load(key, type);
            if (asset != null)
                return asset;
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
                asset = ScriptableObject.CreateInstance(type);
            else if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
            {
                var go = NewPrefabObject(key, PrefabHolder);
                if (type != typeof(GameObject) && !type.IsAbstract)
                    go.AddComponent(type);
                Fill(go, 0);
                asset = go;
            }
            else if (IsArt(type))
                asset = (Object)Activator.CreateInstance(type);
            else
                return null;
            asset.name = key;
            s_loaded[key] = asset;
            return AsType(asset, type);
        }

        // Art and sound (a clip, a sprite): engine objects that are neither components nor configs.
        internal static bool IsArt(Type type) =>
            type.Assembly == typeof(Object).Assembly && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type)
            && !typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(GameObject) && type.GetConstructor(Type.EmptyTypes) != null;

        private static Object AsType(Object asset, Type type)
        {
            if (type == null || type.IsInstanceOfType(asset))
                return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
                return go.GetComponent(type);
            return null;
        }

        public static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
            ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(SafeTypes).FirstOrDefault(t => t.Name == name)
            ?? throw new InvalidOperationException($"Unknown type '{name}' in an asset");

        private static IEnumerable<Type> SafeTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static Object LoadScriptable(JObject json, string key)
        {
            var asset = ScriptableObject.CreateInstance(FindType((string)json["$type"]));
            asset.name = Path.GetFileName(key);
            UnitySerializer.Populate(asset, json, null);
            return asset;
        }

        private static GameObject LoadPrefab(JObject json)
        {
            var root = Build(json, PrefabHolder);
            Apply(root, json, root);
            foreach (var t in root.transform.SelfAndDescendants().ToList())
                Fill(t.gameObject, 0);
            return root;
        }

        private static GameObject NewPrefabObject(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }

        private static GameObject Build(JObject json, Transform parent)
        {
            var go = NewPrefabObject((string)json["name"] ?? "GameObject", parent);
            if (json["tag"] != null)
                go.tag = (string)json["tag"];
            if (json["layer"] != null)
                go.layer = (int)json["layer"];
            if (json["position"] != null)
                go.transform.localPosition = json["position"].ToObject<Vector3>(UnitySerializer.Serializer);
            if (json["rotation"] != null)
                go.transform.localEulerAngles = json["rotation"].ToObject<Vector3>(UnitySerializer.Serializer);
            if (json["scale"] != null)
                go.transform.localScale = json["scale"].ToObject<Vector3>(UnitySerializer.Serializer);
            if (json["components"] is JObject components)
                foreach (var property in components.Properties())
                    if (go.GetComponent(FindType(property.Name)) == null)
                        go.AddComponent(FindType(property.Name));
            if (json["children"] is JArray children)
                foreach (JObject child in children)
                    Build(child, go.transform);
            if (json["active"] != null)
                go.SetActive((bool)json["active"]);
            return go;
        }

        private static void Apply(GameObject go, JObject json, GameObject root)
        {
            if (json["components"] is JObject components)
                foreach (var property in components.Properties())
                    UnitySerializer.Populate(go.GetComponent(FindType(property.Name)), (JObject)property.Value, root);
            if (json["children"] is JArray children)
                for (int i = 0; i < children.Count; i++)
                    Apply(go.transform.GetChild(i).gameObject, (JObject)children[i], root);
        }

        // Fills the fields that Unity's serializer never leaves null: a component or GameObject field gets
        // a child object of its own (a stand-in for the prefab's content), lists and serializable classes
        // get empty instances, art gets a blank placeholder.
        internal static void Fill(GameObject go, int depth)
        {
            foreach (var component in go.m_components.ToList())
                if (!(component is Transform))
                    FillFields(component, go, depth);
        }

        private static void FillFields(object target, GameObject owner, int depth)
        {
            foreach (var field in UnitySerializer.SerializedFields(target.GetType()))
            {
                if (UnitySerializer.ExplicitNulls.TryGetValue(target, out var nulls) && nulls.Contains(field.Name))
                    continue;
                if (field.GetValue(target) is object existing)
                {
                    if (existing is IList list && !(existing is Array) && depth < 3)
                        foreach (var item in list)
                            if (item != null && UnitySerializer.IsSerializableClass(item.GetType()))
                                FillFields(item, owner, depth + 1);
                    continue;
                }
                var value = Blank(field.FieldType, FieldObjectName(field.Name), owner, depth);
                if (value != null)
                    field.SetValue(target, value);
            }
        }

        private static object Blank(Type type, string name, GameObject owner, int depth)
        {
            if (type == typeof(string))
                return "";
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(type);
            // Here a null component or GameObject field becomes a new child object of the owner.
            // In Unity an unassigned reference stays null (shown as None). The field stays null
            // only from depth three on, or for an abstract type other than Transform.
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
            {
                if (depth >= 3 || (type.IsAbstract && type != typeof(Transform)))
                    return null;
                var child = NewPrefabObject(name, owner.transform);
                if (type == typeof(GameObject))
                    return child;
                var component = type == typeof(Transform) ? child.transform : type == typeof(RectTransform) ? child.AddComponent<RectTransform>() : child.AddComponent(type);
                Fill(child, depth + 1);
                return component;
            }
            // A null art field gets a fresh blank instance here, where Unity leaves the reference
            // null. A ScriptableObject field stays null, as in Unity.
            if (typeof(Object).IsAssignableFrom(type))
                return type.Assembly == typeof(Object).Assembly && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null
                    && !typeof(ScriptableObject).IsAssignableFrom(type) ? Activator.CreateInstance(type) : null;
            // A serializable reference that is built from its key (an asset reference) starts empty.
            if (type.IsSerializable && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) == null && type.GetConstructor(new[] { typeof(string) }) != null)
                return Activator.CreateInstance(type, "");
            // Nested serializable classes are built only while depth is below three, so deeper
            // ones stay null. Unity's serializer instantiates them down to its own depth limit of
            // ten.
            if (UnitySerializer.IsSerializableClass(type) && depth < 3)
            {
                var instance = Activator.CreateInstance(type, true);
                FillFields(instance, owner, depth + 1);
                return instance;
            }
            return null;
        }

        private static string FieldObjectName(string field)
        {
            var name = field.StartsWith("m_") ? field.Substring(2) : field.TrimStart('_');
            return name.Length == 0 ? field : char.ToUpperInvariant(name[0]) + name.Substring(1);
        }
    }

    public static class Resources
    {
        // Missing art and sound is a blank placeholder; any other missing asset is null, as in Unity.
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type) =>
            AssetDatabase.IsArt(type) ? AssetDatabase.LoadOrPlaceholder(path, type) : AssetDatabase.Load(path, type);
    }

    // Unity's serialization rule: public and [SerializeField] instance fields, no properties.
    internal static class UnitySerializer
    {
        [ThreadStatic] private static GameObject s_tree;

        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            Converters = { new ObjectReferenceConverter(), new LayerMaskConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace
        });

        /// <summary>
        /// Field types are not checked here, unlike Unity's serializer. So a public field of a type
        /// Unity skips, such as an interface or a Dictionary, is still read from a prefab file and
        /// goes through Fill and Instantiate.
        /// </summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // The UnityEvent's prefab wiring (its persistent calls) and a curve's keys are read as Unity reads them.
            for (var t = type; t != null && t != typeof(object) && (!IsEngineType(t) || typeof(Events.UnityEvent).IsAssignableFrom(t) || t == typeof(Events.PersistentCall) || t == typeof(AnimationCurve)); t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsInitOnly && !field.IsNotSerialized && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                        && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        yield return field;
        }

        internal static IEnumerable<FieldInfo> CopiedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsNotSerialized && (IsEngineType(t)
                        ? t != typeof(Component) && t != typeof(Transform)
                        : !field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))))
                        yield return field;
        }

        // An engine component in a prefab file sets its plain fields by name.
        private static List<FieldInfo> EngineFields(Type type)
        {
            var fields = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fields;
        }

        // The engine's own types keep their values in plain fields that Instantiate copies whole.
        private static bool IsEngineType(Type type) => type.Namespace != null && type.Namespace.StartsWith("UnityEngine");

        internal static bool IsSerializableClass(Type type) =>
            type.IsClass && !typeof(Object).IsAssignableFrom(type) && type != typeof(string) && type.IsSerializable
            && !typeof(Delegate).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

        // The fields a prefab file sets to null on purpose: they stay null (no placeholder content).
        internal static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, HashSet<string>> ExplicitNulls =
            new System.Runtime.CompilerServices.ConditionalWeakTable<object, HashSet<string>>();

        internal static void Populate(object target, JObject json, GameObject tree)
        {
            var previous = s_tree;
            s_tree = tree;
            try
            {
                var fields = IsEngineType(target.GetType()) ? EngineFields(target.GetType()) : SerializedFields(target.GetType()).ToList();
                foreach (var property in json.Properties().Where(p => p.Name != "$type"))
                {
                    var field = fields.FirstOrDefault(f => f.Name == property.Name)
                        ?? throw new InvalidOperationException($"{target.GetType().Name} has no serialized field '{property.Name}'");
                    field.SetValue(target, property.Value.ToObject(field.FieldType, Serializer));
                    if (property.Value.Type == JTokenType.Null)
                        ExplicitNulls.GetOrCreateValue(target).Add(field.Name);
                }
            }
            finally
            {
                s_tree = previous;
            }
        }

        private sealed class UnityContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                objectType.Assembly == typeof(Object).Assembly && objectType.IsValueType
                    ? objectType.GetFields(BindingFlags.Instance | BindingFlags.Public).Cast<MemberInfo>().ToList()
                    : SerializedFields(objectType).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }

        // A layer mask is kept as its int, as Unity shows it.
        private sealed class LayerMaskConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => objectType == typeof(LayerMask);
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
                (LayerMask)Convert.ToInt32(reader.Value);
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteValue(((LayerMask)value).value);
        }

        private sealed class ObjectReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                    return null;
                var key = (string)reader.Value;
                var inTree = s_tree == null ? null : key == s_tree.name ? s_tree.transform : s_tree.transform.Find(key);
                if (inTree != null)
                    return objectType == typeof(GameObject) ? inTree.gameObject
                        : objectType == typeof(Transform) ? inTree : (object)inTree.gameObject.GetComponent(objectType);
                return AssetDatabase.LoadOrPlaceholder(key, objectType);
            }

            /// <summary>
            /// A reference is written as the object's name, or null when it is missing or
            /// destroyed. Unity's JsonUtility writes an object reference as {"instanceID": n}.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
                writer.WriteValue(value is Object o && o ? o.name : null);
        }
    }

    // Instantiate: a copy of a GameObject tree (or a ScriptableObject) with its serialized values; references
    // to objects inside the copied tree point at their copies.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is ScriptableObject scriptable)
            {
                var copy = ScriptableObject.CreateInstance(scriptable.GetType());
                CopyFields(scriptable, copy, new Dictionary<Object, Object>());
                copy.name = scriptable.name + "(Clone)";
                return copy;
            }
            // A source that is neither a ScriptableObject, a GameObject nor a Component, such as a
            // clip or a sprite, fails this cast with an InvalidCastException. Unity's Instantiate
            // copies any Object.
            var sourceRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copyRoot = CopyTree(sourceRoot, map, null);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields(pair.Key, pair.Value, map);
            copyRoot.name = sourceRoot.name + "(Clone)";
            if (parent != null)
                copyRoot.transform.SetParent(parent, false);
            if (sourceRoot.activeSelf)
                copyRoot.SetActive(true);
            return original is GameObject ? copyRoot : map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(source.name);
            if (parent == null)
                copy.SetActive(false);
            else
                copy.transform.SetParent(parent, false);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (source.transform is RectTransform rect)
            {
                var copyRect = Transform.MakeRect(copy);
                copyRect.anchoredPosition = rect.anchoredPosition;
                copyRect.sizeDelta = rect.sizeDelta;
                copyRect.anchorMin = rect.anchorMin;
                copyRect.anchorMax = rect.anchorMax;
                copyRect.pivot = rect.pivot;
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source.transform] = copy.transform;
            foreach (var component in source.m_components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.m_gameObject = copy;
                copy.m_components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.m_children)
                CopyTree(child.gameObject, map, copy.transform).SetActive(child.gameObject.activeSelf);
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var field in UnitySerializer.CopiedFields(source.GetType()))
                field.SetValue(target, CopyValue(field.GetValue(source), map));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                        newList.Add(CopyValue(item, map));
                    return newList;
            }
            if (UnitySerializer.IsSerializableClass(value.GetType()))
            {
                var copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// A top-level array or list is written as a JSON array here. Unity's JsonUtility supports
        /// only an object or struct at top level.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            var writer = new StringWriter();
            UnitySerializer.Serializer.Serialize(new JsonTextWriter(writer) { Formatting = prettyPrint ? Formatting.Indented : Formatting.None }, obj);
            return writer.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type) => JToken.Parse(json).ToObject(type, UnitySerializer.Serializer);

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (var reader = new StringReader(json))
                UnitySerializer.Serializer.Populate(reader, objectToOverwrite);
        }
    }

    // Kept in a JSON file under Application.persistentDataPath, written on every change, so progress
    // survives a restart of the game.
    public static class PlayerPrefs
    {
        private static Dictionary<string, JToken> s_values;
        private static string s_file;

        private static Dictionary<string, JToken> Values
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (s_values == null || s_file != file)
                {
                    s_file = file;
                    s_values = File.Exists(file)
                        ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(file))
                        : new Dictionary<string, JToken>();
                }
                return s_values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v.Type == JTokenType.Integer ? (int)v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v.Type == JTokenType.String ? (string)v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(s_file ?? Path.Combine(Application.persistentDataPath, "x")));
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        /// <summary>
        /// Each change rewrites the whole file at once. Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        private static void Set(string key, JToken value)
        {
            Values[key] = value;
            Save();
        }
    }
}
