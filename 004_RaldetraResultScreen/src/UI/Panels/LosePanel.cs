using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Modules.Core.Modules.Scripts.UI.Panels;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.ResultScreen.Configs;
using Raldetra.ResultScreen.UI.Data;
using Raldetra.ResultScreen.UI.Widgets;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raldetra.ResultScreen.UI.Panels
{
  [ExecuteInEditMode]
  public class LosePanel : UiPanel<LosePanelData>
  {
    [SerializeField] private bool m_isReviveButtonSmall;
    [SerializeField, ConditionalField(nameof(m_isReviveButtonSmall), true)] private Button m_reviveSmallButton;
    [SerializeField, ConditionalField(nameof(m_isReviveButtonSmall), false)] private Button m_reviveDefaultButton;

    [SerializeField] private TimerWidget m_timerWidget;

    #region Зависимости

    [Inject]  protected IAds                  Ads                { get; }
    [Inject]  protected IAnalytics            Analytics          { get; }
    [Inject]  protected ResultScreenConfig    ResultScreenConfig { get; }
    [Inject]  protected ILevelResult          LevelResult        { get; }

    #endregion

    protected virtual bool RestartNeedRv => false;
    
    public override void Initialize(UIPanelData data)
    {
      base.Initialize(data);
      

      if (ResultScreenConfig.restartFailed == false)
        RestartLevel();
      
      if (ParsedData.WithTimer)
      {
        m_timerWidget.gameObject.SetActive(true);
        m_timerWidget.ShowWidget(new TimerWidgetData { TimerTime = ResultScreenConfig.resultScreenTimerTime });
      }
      else
      {
        m_timerWidget.gameObject.SetActive(false);
      }
    }

    public override void DeInitialize()
    {
      base.DeInitialize();
    }

    public override void ShowPanel(bool showInstance = false)
    {
      m_reviveSmallButton.gameObject.SetActive(m_isReviveButtonSmall && ParsedData.WithRevive && ParsedData.IsRestart == false);
      m_reviveDefaultButton.gameObject.SetActive(!m_isReviveButtonSmall && ParsedData.WithRevive && ParsedData.IsRestart == false);

      base.ShowPanel(showInstance);
    }

    public override void HidePanel(bool hideInstance = false)
    {
      CloseAction?.Invoke();

      base.HidePanel(hideInstance);
    }

    public override void Tick() {}

    public virtual void OnRestartLevel()
    {
      LevelResult.FailedRestarted();

      if (RestartNeedRv)
        RestartLevel();
      else
        Ads.ShowGameOverInterstitial(adsReason: "ShowPanelLose", ignoreDelayForFirstShow: false, isServerRequired: false, onSuccess: OnAdsShowSuccess);
    }

    protected virtual void RestartLevel()
    {
      CloseAction = () =>
      {
        ResultScreenConfig.RestartAll(LevelResult.IsFirstLevel);

        if (LevelResult.IsFirstLevel)
          Analytics.ReportEvent("RESTART_FROM_START_LEVEL", null);
      };

      HidePanel();
    }

    private void OnTimerFinished(TimerWidget timerWidget)
    {
      OnReturnToMenu();
    }

    public void OnReturnToMenu() { LevelResult.ReturnToLevelMenu();}
  }
}
