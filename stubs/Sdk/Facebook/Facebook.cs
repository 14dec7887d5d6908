// Stand-in for the Facebook SDK for Unity (Facebook.Unity), with only the members the game calls: Init
// answers on the spot (initialised, the game shown), ActivateApp and app events are logged.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        static FB() => PlayerLoop.Resetting += () => IsInitialized = false;

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            Debug.Log("[Facebook] Init");
            IsInitialized = true;
            onInitComplete?.Invoke();
            onHideUnity?.Invoke(true);
        }

        public static void ActivateApp() => Debug.Log("[Facebook] ActivateApp");

        public static void LogAppEvent(string logEvent, Dictionary<string, object> parameters) =>
            Debug.Log($"[Facebook] LogAppEvent {logEvent} {{{string.Join(", ", parameters)}}}");
    }
}
