/*
 * A panel of the UI: UIManager creates it from its prefab, hands it its data, shows and hides it.
 * UiPanel<TData> keeps the data typed.
 */
using System;
using UnityEngine;

public class UIPanelData
{
    public string Name { get; set; }
    public string Id { get; set; }
    public bool IsEnabled { get; set; } = true;
    public bool IsVisible { get; set; } = true;
    public bool IsBlockCanvas { get; set; }
}

public class UIPanel : MonoBehaviour
{
    protected RectTransform m_rectTransform;

    public Action CloseAction { get; set; }
    /// <summary>
    /// True whenever the panel's own object is active, even while an inactive parent keeps it off
    /// screen.
    /// </summary>
    public bool IsShowed => gameObject.activeSelf;
    public event Action<UIPanel> Hidden;

    public virtual void Initialize(UIPanelData data = null)
    {
        m_rectTransform = transform as RectTransform;
        // Initialize always hands the data on to UpdatePanel, so a subclass that reads data only
        // in UpdatePanel also gets it on the first call.
        UpdatePanel(data);
    }

    public virtual void UpdatePanel(UIPanelData data = null)
    {
    }

    public virtual void ShowPanel(bool showInstance = false)
    {
        gameObject.SetActive(true);
    }

    public virtual void HidePanel(bool hideInstance = false)
    {
        gameObject.SetActive(false);
        // Hidden is raised on every call, even when the panel was already hidden.
        Hidden?.Invoke(this);
    }

    public virtual void DeInitialize()
    {
    }

    public virtual void Tick()
    {
    }
}

public class UiPanel<TData> : UIPanel where TData : UIPanelData
{
    protected TData m_preparedData;

    /// <summary>
    /// Both properties return the same stored data.
    /// </summary>
    protected TData UiData => m_preparedData;
    protected TData ParsedData => m_preparedData;

    public override void Initialize(UIPanelData data = null)
    {
        // Data that is null or of another type keeps the stored data: UpdatePanel(d) followed by
        // Initialize(null) still leaves d.
        m_preparedData = data as TData ?? m_preparedData;
        base.Initialize(data);
    }

    public override void UpdatePanel(UIPanelData data = null)
    {
        m_preparedData = data as TData ?? m_preparedData;
        base.UpdatePanel(data);
    }
}
