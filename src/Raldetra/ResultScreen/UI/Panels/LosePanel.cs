/*
 * Runs a lose screen that hides both revive buttons on show and, when the config gives a positive
 * retry time, starts a countdown whose expiry returns to the menu. Restarting goes either through
 * a rewarded video or through an interstitial followed by an immediate restart, chosen by
 * RestartNeedRv, which subclasses override. A restart reports to the level result, logs an
 * analytics event and closes the panel. Hiding stops the countdown, so a closed panel cannot later
 * trigger the return to menu.
 */
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Modules.Core.Modules.Scripts.CustomAttributes;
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
    /// <summary>
    /// Inspector flag tied by ConditionalField to the two revive button fields below; nothing in
    /// this class reads it at runtime.
    /// </summary>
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

    /// <summary>
    /// False here, so a restart shows an interstitial and proceeds at once; a subclass returns true
    /// to require a rewarded video first.
    /// </summary>
    protected virtual bool RestartNeedRv => false;
    
    public override void Initialize(UIPanelData data)
    {
      base.Initialize(data);
    }

    public override void DeInitialize()
    {
      base.DeInitialize();
    }

    public override void ShowPanel(bool showInstance = false)
    {
      // Both revive buttons are switched off before the base show, and nothing in this class turns
      // them back on.
      m_reviveSmallButton.gameObject.SetActive(false);
      m_reviveDefaultButton.gameObject.SetActive(false);

      base.ShowPanel(showInstance);

      // A zero or negative RetryTimerSeconds disables the countdown; otherwise expiry leads to
      // OnReturnToMenu through OnTimerFinished.
      if (ResultScreenConfig.RetryTimerSeconds > 0)
      {
        m_timerWidget.gameObject.SetActive(true);
        m_timerWidget.ShowWidget(new TimerWidgetData { Seconds = ResultScreenConfig.RetryTimerSeconds, EventTimerFinished = OnTimerFinished });
      }
      else
      {
        m_timerWidget.gameObject.SetActive(false);
      }
    }

    public override void HidePanel(bool hideInstance = false)
    {
      m_timerWidget.HideWidget(true);

      base.HidePanel(hideInstance);
    }

    public override void Tick() {}

    public virtual void OnRestartLevel()
    {
      // RestartLevel is handed over as a callback, so the restart happens only if the ads layer
      // calls it.
      if (RestartNeedRv)
        Ads.TryShowRewardedVideo(null, null, RestartLevel, null, "ShowPanelRestart");
      else
      {
        // RestartLevel runs on the next line whether or not the interstitial actually appears.
        Ads.ShowInterstitial("ShowPanelLose");
        RestartLevel();
      }
    }

    protected virtual void RestartLevel()
    {
      LevelResult.OnLevelRestart();
      Analytics.CustomEvent("RESTART_FROM_START_LEVEL");

      CloseAction?.Invoke();
    }

    private void OnTimerFinished(TimerWidget timerWidget)
    {
      OnReturnToMenu();
    }

    public void OnReturnToMenu()
    {
      // Both the event and CloseAction are null-checked, so either may be unset.
      ParsedData.EventReturnToMenu?.Invoke();
      CloseAction?.Invoke();
    }
  }
}
