/*
 * Saved data: each persistence object keeps its state under its type's name in PlayerPrefs, as JSON.
 * The storage hands out one object per type, read back from what was saved (JustCreate when nothing
 * was).
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Raldetra.Storage
{
    public interface IPersistence
    {
        object Persistence { get; set; }
        bool JustCreate { get; set; }
    }

    public interface IStorage
    {
        T GetPersistence<T>() where T : IPersistence, new();
        void GetPersistence<T>(out T persistence) where T : IPersistence, new();
        void Load(IPersistence persistence);
        void Save(IPersistence persistence);
    }

    public class PlayerPrefsStorage : IStorage
    {
        /// <summary>
        /// Auto writes type names for nested values whose runtime type differs from the declared
        /// one, so they read back as that type; Replace makes reading build new objects and
        /// collections instead of filling existing ones.
        /// </summary>
        private static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        /// <summary>
        /// One cached object per concrete type, handed out again on later calls.
        /// </summary>
        private readonly Dictionary<Type, IPersistence> m_persistences = new Dictionary<Type, IPersistence>();

        public T GetPersistence<T>() where T : IPersistence, new()
        {
            // Only a cache miss creates and loads; Load puts the new object in the cache, so the
            // next call for T skips PlayerPrefs.
            if (!m_persistences.TryGetValue(typeof(T), out var persistence))
            {
                persistence = new T();
                Load(persistence);
            }
            return (T)persistence;
        }

        public void GetPersistence<T>(out T persistence) where T : IPersistence, new()
        {
            persistence = GetPersistence<T>();
        }

        public void Load(IPersistence persistence)
        {
            // Loading any object replaces the cached one of its type, so later GetPersistence
            // calls return this one.
            m_persistences[persistence.GetType()] = persistence;
            var key = persistence.GetType().FullName;
            persistence.JustCreate = !PlayerPrefs.HasKey(key);
            if (!persistence.JustCreate)
            {
                // The saved JSON is read as the runtime type of the current Persistence value, so
                // that value must not be null; the result replaces it.
                persistence.Persistence = JsonConvert.DeserializeObject(PlayerPrefs.GetString(key), persistence.Persistence.GetType(), s_settings);
            }
        }

        public void Save(IPersistence persistence)
        {
            PlayerPrefs.SetString(persistence.GetType().FullName, JsonConvert.SerializeObject(persistence.Persistence, s_settings));
            // The key now exists, so JustCreate matches what a later Load would set.
            persistence.JustCreate = false;
        }
    }

    // The app's data: its settings profile.
    public class DataManager
    {
        /// <summary>
        /// Created once when the type initializes; Instance() returns this same object every time.
        /// </summary>
        private static readonly DataManager s_instance = new DataManager();
        private readonly Raldetra.Core.Commands.Profiles.ISettingsProfile m_settings = new Raldetra.Core.Commands.Profiles.SettingsProfile();

        public static DataManager Instance() => s_instance;

        public Raldetra.Core.Commands.Profiles.ISettingsProfile GetSettings() => m_settings;
    }
}
