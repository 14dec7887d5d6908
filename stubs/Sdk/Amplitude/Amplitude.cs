// Stand-in for the Amplitude Unity SDK (AmplitudeClient, Constants, AmplitudeAndroidBridge, Json): only the
// members the game calls, written from its callers. Nothing is sent: the client keeps its settings and
// logs them, and each event that would go to Amplitude is logged (none while opted out or while event
// logging is off).
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Amplitude.Unity.Framework
{
    public class AmplitudeClient
    {
        private static AmplitudeClient s_instance;
        private static string s_serverUrl;

        static AmplitudeClient() => PlayerLoop.Resetting += () =>
        {
            s_instance = null;
            s_serverUrl = null;
            OptOut = false;
            Amplitude.Unity.Event.Constants.LogEventsEnabled = true;
        };

        public static AmplitudeClient Instance => s_instance ??= new AmplitudeClient();

        internal static bool OptOut { get; private set; }

        public static string ServerUrl
        {
            get => s_serverUrl;
            set
            {
                s_serverUrl = value;
                Debug.Log($"[Amplitude] server url '{value}'");
            }
        }

        public bool IsInitialized { get; private set; }

        public static void SetUseOfferTracking(bool useOfferTracking) => Debug.Log($"[Amplitude] offer tracking {useOfferTracking}");

        public static void SetOptOut(bool optOut)
        {
            OptOut = optOut;
            Debug.Log($"[Amplitude] opt out {optOut}");
        }

        public void Initialize(string environmentApiKey, string instanceName)
        {
            IsInitialized = true;
            Debug.Log($"[Amplitude] initialised with key '{environmentApiKey}' for '{instanceName}'");
        }
    }
}

namespace Amplitude.Unity.Event
{
    public static class Constants
    {
        public static bool LogEventsEnabled = true;
    }
}

namespace Amplitude.Unity.Json
{
    public static class Json
    {
        public static string Serialize(object value) => JsonConvert.SerializeObject(value);
    }
}

namespace amplitude_unity
{
    public static class AmplitudeAndroidBridge
    {
        public static void logEvent(string eventType, string eventProperties)
        {
            if (Amplitude.Unity.Framework.AmplitudeClient.OptOut || !Amplitude.Unity.Event.Constants.LogEventsEnabled)
                return;
            Debug.Log($"[Amplitude] event {eventType} {eventProperties}");
        }
    }
}
