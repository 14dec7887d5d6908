/*
 * Opens the UI panels: a panel is found by its addressable id (its prefab, loaded on a later frame
 * and created through the container under the UI canvas) or by the name its data was added under.
 * The loading panel shows from the start until it is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modules.Core.Modules.Scripts.Utils.Addressables;
using Raldetra.Modules.Core.Ui.Scripts.Signals;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Zenject;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// The runtime key of this reference is the panel id that Start shows and HideLoading hides.
    /// </summary>
    [SerializeField] private PanelAssetReference m_loadingPanel;

    [Inject] private DiContainer m_container;
    [Inject] private SignalBus m_signalBus;

    /// <summary>
    /// Created panels keyed by addressable id; an entry is added only after the prefab loads and a
    /// panel is instantiated from it.
    /// </summary>
    private readonly Dictionary<string, UIPanel> m_panels = new Dictionary<string, UIPanel>();
    /// <summary>
    /// Panel data keyed by name; TryLoad, TryShow and TryHide find the id here, so a name must be
    /// added before they do anything.
    /// </summary>
    private readonly Dictionary<string, UIPanelData> m_panelData = new Dictionary<string, UIPanelData>();
    /// <summary>
    /// One callback per name; setting a name again replaces the earlier callback, and the same
    /// holds for m_onShowed.
    /// </summary>
    private readonly Dictionary<string, Action<bool>> m_onLoaded = new Dictionary<string, Action<bool>>();
    private readonly Dictionary<string, Action> m_onShowed = new Dictionary<string, Action>();
    /// <summary>
    /// Callbacks waiting on a load in progress, keyed by id; an entry marks the id as loading, so a
    /// second request joins the load instead of starting another.
    /// </summary>
    private readonly Dictionary<string, Action<UIPanel>> m_loading = new Dictionary<string, Action<UIPanel>>();

    public bool IsLoadingVisible => IsShowed(LoadingPanelId);

    private string LoadingPanelId => m_loadingPanel.RuntimeKey.ToString();

    private void Start()
    {
        // The loading panel goes through the same asynchronous load as any other panel, so it
        // appears only once its prefab arrives.
        ShowPanel(LoadingPanelId);
    }

    private void Update()
    {
        // Copying the matches first means a Tick that changes the dictionary cannot break the
        // enumeration.
        foreach (var panel in m_panels.Values.Where(p => p != null && p.IsShowed).ToList())
        {
            panel.Tick();
        }
    }

    public bool IsShowed(string panelId) => m_panels.TryGetValue(panelId, out var panel) && panel != null && panel.IsShowed;

    public void HideLoading() => HidePanel(LoadingPanelId);

    public UIPanelData CreateDefaultPanelData(string name, string guid) => new UIPanelData { Name = name, Id = guid };

    public void AddPanel(UIPanelData data) => m_panelData[data.Name] = data;

    public void SetOnLoaded(string name, Action<bool> onLoaded) => m_onLoaded[name] = onLoaded;

    public void SetOnShowed(string name, Action onShowed) => m_onShowed[name] = onShowed;

    public void TryLoad(string name)
    {
        if (m_panelData.TryGetValue(name, out var data))
        {
            // Creates the panel without showing it; the empty callback only completes the request.
            Load(data.Id, data, null, _ => { });
        }
    }

    public void TryShow(string name)
    {
        if (m_panelData.TryGetValue(name, out var data))
        {
            ShowPanel(data.Id, data);
        }
    }

    public void TryHide(string name)
    {
        if (m_panelData.TryGetValue(name, out var data))
        {
            HidePanel(data.Id);
        }
    }

    public void ApplyPanelData(UIPanelData data)
    {
        m_panelData[data.Name] = data;
        // Only a panel that already exists is updated now; later TryShow calls pass the stored
        // data.
        if (m_panels.TryGetValue(data.Id, out var panel) && panel != null)
        {
            panel.UpdatePanel(data);
        }
    }

    // Shows the panel of this id with its data, creating it the first time (injected by the given
    // container, else the UI's own).
    public void ShowPanel(string panelId, UIPanelData data = null, DiContainer injectContainer = null, Action showAction = null,
        bool showInstance = false)
    {
        // Example: two calls for the same id before the prefab arrives load it once, and the panel
        // is initialized with the first call's data and container; both callbacks then run in
        // order, each applying its own data.
        Load(panelId, data, injectContainer, panel =>
        {
            panel.UpdatePanel(data);
            panel.ShowPanel(showInstance);
            showAction?.Invoke();
            // onShowed fires only when data with a name was passed.
            var name = data?.Name;
            if (name != null && m_onShowed.TryGetValue(name, out var onShowed))
            {
                onShowed?.Invoke();
            }
        });
    }

    public void HidePanel(string panelId, bool hideInstance = false)
    {
        // Hiding a panel that is missing or already hidden does nothing and fires no signal.
        if (m_panels.TryGetValue(panelId, out var panel) && panel != null && panel.IsShowed)
        {
            m_signalBus.Fire(new StartHidePanelSignal(panelId));
            panel.HidePanel(hideInstance);
        }
    }

    // Closes the windows opened over the current screen (every shown panel but the loading one).
    public void PreCloseWindows()
    {
        foreach (var pair in m_panels.Where(p => p.Key != LoadingPanelId && p.Value != null && p.Value.IsShowed).ToList())
        {
            // Unlike HidePanel, this calls the panel directly, so no StartHidePanelSignal is
            // fired.
            pair.Value.HidePanel();
        }
    }

    private void Load(string panelId, UIPanelData data, DiContainer injectContainer, Action<UIPanel> onReady)
    {
        if (m_panels.TryGetValue(panelId, out var existing) && existing != null)
        {
            onReady(existing);
            return;
        }
        if (m_loading.ContainsKey(panelId))
        {
            // The callback is chained onto the multicast delegate and runs when the running load
            // finishes.
            m_loading[panelId] += onReady;
            return;
        }
        m_loading[panelId] = onReady;
        Addressables.LoadAssetAsync<GameObject>(panelId).Completed += handle =>
        {
            // The delegate is read again here because callbacks added after this load began are
            // stored only in the dictionary.
            onReady = m_loading[panelId];
            m_loading.Remove(panelId);
            var prefab = handle.Result;
            // A null prefab gives no panel; the container of the request that started the load is
            // used.
            var panel = prefab == null ? null : (injectContainer ?? m_container).InstantiatePrefabForComponent<UIPanel>(prefab, transform);
            var name = data?.Name;
            if (panel != null)
            {
                // Created inactive so it appears only through ShowPanel; closing goes through
                // HidePanel so the hide signal fires.
                panel.gameObject.SetActive(false);
                panel.CloseAction = () => HidePanel(panelId);
                m_panels[panelId] = panel;
                panel.Initialize(data);
            }
            // onLoaded receives false when no panel was made, and the waiting callbacks are then
            // dropped.
            if (name != null && m_onLoaded.TryGetValue(name, out var onLoaded))
            {
                onLoaded?.Invoke(panel != null);
            }
            if (panel != null)
            {
                onReady(panel);
            }
        };
    }
}
