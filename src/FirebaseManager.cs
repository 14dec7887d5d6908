/*
 * Starts Firebase on Start and, if its dependencies are available, stores the default app, marks
 * IsReady, pushes the local defaults into Remote Config and fetches and activates remote values.
 * On a successful fetch, the values go to RemoteConfig and EventOnConfigUpdated fires.
 * IsFetchTried becomes true once the attempt ends, whether the dependency check failed or the
 * fetch finished. GetConfig reads fetched values after a successful fetch and local defaults
 * otherwise. Issues reported by RemoteConfig are written as JSON, logged and forwarded through
 * EventOnConfigIssue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Raldetra.Core;
using UniRx;
using UnityEngine;
using Zenject;
using Firebase;
using Firebase.RemoteConfig;
using Raldetra.Core.RemoteConfigs;

public class FirebaseManager : MonoBehaviour
{
    /// <summary>
    /// Local defaults keyed by parameter name; given to Remote Config before fetching and used as
    /// the fallback by GetConfig.
    /// </summary>
    private Dictionary<string, string> m_defaultConfigs = new Dictionary<string, string>();

    public event Action<bool> EventOnConfigUpdated;
    public event Action<Dictionary<string, string>> EventOnConfigIssue;

    [Inject]
    private FirebaseConfig Config { get; }

    public static FirebaseManager Instance { get; private set; }

    public FirebaseApp FirebaseApp { get; private set; }

    public bool IsRemoteConfigEnable => true;

    public BoolReactiveProperty IsReady { get; private set; }
    public BoolReactiveProperty IsFetched { get; private set; }
    public BoolReactiveProperty IsFetchTried { get; private set; }

    public string GroupID => string.Empty;

    [SuppressMessage("Style", "IDE0022")]
    private void Awake()
    {
        // The static handle points at whichever manager woke last.
        Instance = this;
        // The properties are created in Awake so that code subscribing from Start onward finds
        // them non-null.
        IsReady = new BoolReactiveProperty();
        IsFetched = new BoolReactiveProperty();
        IsFetchTried = new BoolReactiveProperty();
        // Unsubscribed in OnDestroy so the static event does not keep calling a destroyed manager.
        RemoteConfig.IssueFound += HandleRemoteConfigIssue;
    }

    [SuppressMessage("Style", "IDE0051")]
    private void Start()
    {
        CheckAndFixDependencies();
    }

    private void OnDestroy()
    {
        RemoteConfig.IssueFound -= HandleRemoteConfigIssue;
    }

    public string GetConfig(string key)
    {
        // For example, before a fetch, GetConfig("x") returns what SetDefaultValue("x", ...)
        // stored, or an empty string.
        return IsFetched.Value && FirebaseRemoteConfig.DefaultInstance.AllValues.TryGetValue(key, out var value) ? value.StringValue : GetDefaultConfig(key);
    }

    public string GetDefaultConfig(string key)
    {
        // Unknown keys yield an empty string, not null.
        return m_defaultConfigs.TryGetValue(key, out var value) ? value : string.Empty;
    }

    // Hands the fetched values to every remote config and tells whether they came in time.
    public void UpdateConfigs(bool isTimeOut = false)
    {
        RemoteConfig.SetRemoteValues(FirebaseRemoteConfig.DefaultInstance.AllValues.ToDictionary(pair => pair.Key, pair => pair.Value.StringValue));
        // Listeners get the inverse of the flag, so UpdateConfigs(true) reports false.
        EventOnConfigUpdated?.Invoke(!isTimeOut);
    }

    public void SetDefaultValue(string key, string value)
    {
        // A later call for the same key replaces the earlier value.
        m_defaultConfigs[key] = value;
    }

    public void HandleRemoteConfigIssue(string parameterName, string receivedValue, string appliedValue)
    {
        var issue = new RemoteConfigIssue
        {
            applicationVersion = Application.version,
            affectedParameters = new List<RemoteConfigIssue.AffectedParameter>
            {
                new RemoteConfigIssue.AffectedParameter
                {
                    // The local default is looked up when the issue is reported, not when it was
                    // set.
                    parameterName = parameterName, localDefault = GetDefaultConfig(parameterName), received = receivedValue,
                    applied = appliedValue, status = "not applied"
                }
            }
        };
        var report = JsonUtility.ToJson(issue);
        Debug.LogWarning($"[Firebase] remote config issue: {report}");
        // Listeners get the JSON report under the single key "issue".
        EventOnConfigIssue?.Invoke(new Dictionary<string, string> { { "issue", report } });
    }

    private async void CheckAndFixDependencies()
    {
        // On failure, IsFetchTried still becomes true so waiters are released, while IsReady and
        // IsFetched stay false.
        if (await FirebaseApp.CheckAndFixDependenciesAsync() != DependencyStatus.Available)
        {
            IsFetchTried.Value = true;
            return;
        }

        FirebaseApp = FirebaseApp.DefaultInstance;
        IsReady.Value = true;
        FetchConfig();
    }

    #region Async Operation
    private void GetTokenAsync() { }

    private async void FetchConfig()
    {
        await FirebaseRemoteConfig.DefaultInstance.SetDefaultsAsync(m_defaultConfigs);
        // Only a true result here makes GetConfig prefer the remote values.
        IsFetched.Value = await FirebaseRemoteConfig.DefaultInstance.FetchAndActivateAsync();
        if (IsFetched.Value)
        {
            UpdateConfigs();
        }

        // Set last, after UpdateConfigs, so code waiting on it sees the updated configs.
        IsFetchTried.Value = true;
    }
    #endregion
}
