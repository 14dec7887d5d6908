using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Raldetra.Core;
using UniRx;
using UnityEngine;
using Zenject;
using Firebase;
using Logger = Raldetra.Core.Logger;

public class FirebaseManager : MonoBehaviour
{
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
    private void Awake() { }

    [SuppressMessage("Style", "IDE0051")]
    private void Start() { }

    public string GetConfig(string key)
    {
        return string.Empty;
    }

    public string GetDefaultConfig(string key)
    {
        return string.Empty;
    }

    [SuppressMessage("Style", "IDE0060")]
    public void UpdateConfigs(bool isTimeOut = false) { }

    public void SetDefaultValue(string key, string value) { }

    [SuppressMessage("Style", "IDE0060")]
    public void HandleRemoteConfigIssue(string parameterName, string receivedValue, string appliedValue) { }

    private void CheckAndFixDependencies() { }

    #region Async Operation
    private void GetTokenAsync() { }

    private void FetchConfig() { }
    #endregion
}
