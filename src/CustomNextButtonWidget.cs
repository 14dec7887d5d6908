/*
 * Result-screen widget that holds win and lose roots, a next button and a level label. Showing picks
 * the win or lose root and the label's colour and hooks the next button, which closes the result panel.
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
    
    public override void ShowWidget(UIPanelData widgetData = null, bool immediate = false)
    {
        base.ShowWidget(widgetData, immediate);
        var isWin = Data == null || Data.IsWin;
        m_winRoot.gameObject.SetActive(isWin);
        m_loseRoot.gameObject.SetActive(!isWin);
        m_levelText.color = isWin ? m_winTextolor : m_loseTextolor;
        m_nextButton.onClick.AddListener(OnNextButtonClicked);
    }

    public override void HideWidget(bool immediate = false)
    {
        m_nextButton.onClick.RemoveListener(OnNextButtonClicked);
        base.HideWidget(immediate);
    }

    protected virtual void OnNextButtonClicked()
    {
        UiManager.HidePanel(UIPanels.ResultPanel);
    }
}
