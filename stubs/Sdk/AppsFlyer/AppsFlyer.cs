// Stand-in for the AppsFlyer SDK for Unity and its ad-revenue connector (global namespace), with only
// the members the game calls: each call is logged.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key) => Debug.Log($"[AppsFlyer] setAppsFlyerKey {key}");

    public static void setAppID(string appId) => Debug.Log($"[AppsFlyer] setAppID {appId}");

    public static void init() => Debug.Log("[AppsFlyer] init");

    public static void sendEvent(string eventName, Dictionary<string, string> eventValues) =>
        Debug.Log($"[AppsFlyer] sendEvent {eventName} {{{string.Join(", ", eventValues)}}}");
}

public static class AppsFlyerAdRevenue
{
    public static void start() => Debug.Log("[AppsFlyer] AdRevenue start");
}
