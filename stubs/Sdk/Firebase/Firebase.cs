// Stand-in for the Firebase SDK (app, analytics, remote config), with only the members the game calls.
// The app's dependencies are always available; an analytics event is logged. Remote config keeps the
// defaults it is given; its fetch reads the remote console's stand-in: a local JSON file of
// key → value whose path is the setting FIREBASE_REMOTE_CONFIG. Without the setting or the file the
// fetch is tried and fails, and the values stay the defaults.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public sealed class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            Debug.Log("[Firebase] CheckAndFixDependencies: Available");
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, Dictionary<string, object> parameters) =>
            Debug.Log($"[Firebase] LogEvent {name} {{{string.Join(", ", parameters)}}}");
    }
}

namespace Firebase.RemoteConfig
{
    public readonly struct ConfigValue
    {
        public ConfigValue(string value) => StringValue = value;
        public string StringValue { get; }
    }

    public sealed class FirebaseRemoteConfig
    {
        public const string RemoteFileSetting = "FIREBASE_REMOTE_CONFIG";

        private static FirebaseRemoteConfig s_instance;
        private Dictionary<string, string> m_defaults = new Dictionary<string, string>();
        private Dictionary<string, string> m_fetched = new Dictionary<string, string>();

        static FirebaseRemoteConfig() => PlayerLoop.Resetting += () => s_instance = null;

        public static FirebaseRemoteConfig DefaultInstance => s_instance ??= new FirebaseRemoteConfig();

        public IDictionary<string, ConfigValue> AllValues =>
            m_defaults.Concat(m_fetched).GroupBy(pair => pair.Key).ToDictionary(group => group.Key, group => new ConfigValue(group.Last().Value));

        public Task SetDefaultsAsync(IDictionary<string, string> defaults)
        {
            Debug.Log($"[Firebase] RemoteConfig defaults: {defaults.Count}");
            m_defaults = new Dictionary<string, string>(defaults);
            return Task.CompletedTask;
        }

        // Fetches the remote values and activates them; false when there is nothing to fetch.
        public Task<bool> FetchAndActivateAsync()
        {
            var path = Environment.GetEnvironmentVariable(RemoteFileSetting);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.Log($"[Firebase] RemoteConfig fetch failed: no remote file ({RemoteFileSetting}={path})");
                return Task.FromResult(false);
            }

            m_fetched = JObject.Parse(File.ReadAllText(path)).Properties().ToDictionary(property => property.Name,
                property => property.Value.Type == JTokenType.String ? (string)property.Value : property.Value.ToString(Formatting.None));
            Debug.Log($"[Firebase] RemoteConfig fetched {m_fetched.Count} values from {path}");
            return Task.FromResult(true);
        }
    }
}
