/*
 * Result-screen widget that holds win and lose roots, a next button and a level label. Showing and
 * hiding are left entirely to the UiAnimatedWidget base class, and OnNextButtonClicked hides the
 * widget through that base.
 */
using Raldetra.Core.Ui.Widgets;
using Raldetra.ResultScreen.UI.Data;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using TMPro;

public class CustomNextButtonWidget : UiAnimatedWidget<ResultTitleWidgetData>
{

    [SerializeField]
    private RectTransform m_winRoot;

    [SerializeField]
    private RectTransform m_loseRoot;

    [SerializeField]
    private Button m_nextButton;

    [SerializeField] private TextMeshProUGUI m_levelText;

    [SerializeField] private Color32 m_winTextolor;
    [SerializeField] private Color32 m_loseTextolor;

    [Inject]
    protected UIManager UiManager { get; }
    
    /// <summary>
    /// Both overrides only forward their arguments to the base class, so showing and hiding behave
    /// exactly as in UiAnimatedWidget.
    /// </summary>
    public override void ShowWidget(UIPanelData widgetData = null, bool immediate = false)
    {
        base.ShowWidget(widgetData, immediate);
    }

    public override void HideWidget(bool immediate = false)
    {
        base.HideWidget(immediate);
    }

    protected virtual void OnNextButtonClicked()
    {
        // Calling base.DoHideWidget binds to the base implementation directly, so any override of
        // DoHideWidget in this class or a subclass is skipped here.
        base.DoHideWidget();
    }
}
