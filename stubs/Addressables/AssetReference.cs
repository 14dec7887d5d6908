// Stand-in for Addressables' AssetReference and its typed forms (AssetReferenceT, AssetReferenceAudioClip).
// The reference keeps its runtime key (a GUID or a plain name, see Addressables.cs) in the serialized field
// m_AssetGUID; in a JSON asset file such a field is written as the plain key string.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    [Serializable]
    [JsonConverter(typeof(AssetReferenceConverter))]
    public class AssetReference : IKeyEvaluator
    {
        [SerializeField] private string m_AssetGUID = "";
        [NonSerialized] private AsyncOperationHandle m_Operation;

        public AssetReference() { }
        public AssetReference(string guid) => m_AssetGUID = guid ?? "";

        public virtual object RuntimeKey => m_AssetGUID ?? "";
        public virtual string AssetGUID => m_AssetGUID;
        public AsyncOperationHandle OperationHandle => m_Operation;
        public bool IsValid() => m_Operation.IsValid();

        public virtual bool RuntimeKeyIsValid() => !string.IsNullOrEmpty(m_AssetGUID);

        // A reference loads once: a second load while loaded warns and gives the same handle.
        public virtual AsyncOperationHandle<TObject> LoadAssetAsync<TObject>()
        {
            if (m_Operation.IsValid())
                Debug.LogWarning($"[Addressables] AssetReference {this} is already loaded; its handle is OperationHandle");
            else
                m_Operation = Addressables.LoadAssetAsync<TObject>(RuntimeKey);
            return m_Operation.Convert<TObject>();
        }

        public virtual AsyncOperationHandle<GameObject> InstantiateAsync(Vector3 position, Quaternion rotation, Transform parent = null) =>
            Addressables.InstantiateAsync(RuntimeKey, position, rotation, parent);

        public virtual AsyncOperationHandle<GameObject> InstantiateAsync(Transform parent = null, bool instantiateInWorldSpace = false) =>
            Addressables.InstantiateAsync(RuntimeKey, parent, instantiateInWorldSpace);

        public virtual void ReleaseAsset()
        {
            if (!m_Operation.IsValid())
            {
                Debug.LogWarning($"[Addressables] Cannot release AssetReference {this}: it is not loaded");
                return;
            }
            Addressables.Release(m_Operation);
            m_Operation = default;
        }

        public virtual void ReleaseInstance(GameObject obj) => Addressables.ReleaseInstance(obj);

        public virtual bool ValidateAsset(Object obj) => true;
        public virtual bool ValidateAsset(string path) => true;

        public override string ToString() => $"[{m_AssetGUID}]";

        // A reference of the given type to a key: through its (string guid) constructor where it has one.
        internal static AssetReference Create(Type type, string key)
        {
            if (type.GetConstructor(new[] { typeof(string) }) != null)
                return (AssetReference)Activator.CreateInstance(type, key ?? "");
            var reference = (AssetReference)Activator.CreateInstance(type, true);
            reference.m_AssetGUID = key ?? "";
            return reference;
        }
    }

    [Serializable]
    public class AssetReferenceT<TObject> : AssetReference where TObject : Object
    {
        public AssetReferenceT() { }
        public AssetReferenceT(string guid) : base(guid) { }
    }

    [Serializable]
    public class AssetReferenceAudioClip : AssetReferenceT<AudioClip>
    {
        public AssetReferenceAudioClip() { }
        public AssetReferenceAudioClip(string guid) : base(guid) { }
    }

    // Reads a key string (or {"m_AssetGUID": key}) into a reference of the field's type; writes the key.
    internal sealed class AssetReferenceConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => typeof(AssetReference).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            var key = reader.TokenType == JsonToken.String ? (string)reader.Value : (string)(JObject.Load(reader)["m_AssetGUID"]);
            return AssetReference.Create(objectType, key);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
            writer.WriteValue(((AssetReference)value).AssetGUID);
    }
}
