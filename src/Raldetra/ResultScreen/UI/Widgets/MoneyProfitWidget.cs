/*
 * Shows the coins earned at the end of a level and pays them out once, on a win optionally
 * multiplied by watching a rewarded video. ShowWidget fills the texts, adds the button listeners
 * and, on a win, picks between the multiplier offer and the plain continue group; on a loss only
 * the continue group is shown. Every payout goes through AddMoneyFromTag, which credits and saves
 * the coins, opens the coins panel and fires a CoinsAwaiter whose callback finishes the widget
 * animation. HideWidget clears the payout flag and removes the listeners ShowWidget added, so each
 * show must be paired with a hide to avoid duplicate listeners.
 */
using System;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Raldetra.Core.Ui.Widgets;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.ResultScreen.Signals;
using Raldetra.ResultScreen.UI.Data;
using Raldetra.ResultScreen.Configs;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.CustomAttributes;
using Modules.Core.Modules.Scripts.UI.Elements;
using Modules.Core.Modules.Scripts.UI.Panels;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raldetra.ResultScreen.UI.Widgets
{
    [ExecuteInEditMode]
    public partial class MoneyProfitWidget : UiAnimatedWidget<MoneyProfitData>
    {
        [SerializeField, Header("MoneyProfitRect")] private string m_placementPopupName;
        [SerializeField] private LayoutGroup m_moneyProfitLayoutGroup;
        [SerializeField] private TextMeshProUGUI m_moneyProfitText;
        [SerializeField] private Button m_NoThanksButton;
        
        [SerializeField, Header("MultiplierRect")] private RectTransform m_multiplierRectTransform;
        [SerializeField] private Button m_multiplierYesButton;
        [SerializeField] private TextMeshProUGUI m_multiplierYesTitleText;
        [SerializeField] private TextMeshProUGUI m_multiplierProfitText;
        
        [SerializeField, Header("NoMultiplierRect")] private RectTransform m_noMultiplierRectTransform;
        [SerializeField] private bool m_isShortNoMultiplier = default;
        [SerializeField, ConditionalField(nameof(m_isShortNoMultiplier), false)] private Button m_noMultiplierContinue;
        [SerializeField, ConditionalField(nameof(m_isShortNoMultiplier), true)] private Button m_noMultiplierContinueShort;
        [SerializeField] private bool m_isReplayButton = default;
        [SerializeField, ConditionalField(nameof(m_isShortNoMultiplier), false), ConditionalField(nameof(m_isReplayButton), true)]
        private Button m_noMultiplierReplay;
        [SerializeField, ConditionalField(nameof(m_isShortNoMultiplier), true), ConditionalField(nameof(m_isReplayButton), true)]
        private Button m_noMultiplierReplayShort;

        [SerializeField, Header("References")] private Vector3 m_coinsPanelAnchorPosition = default;
        
        /// <summary>
        /// Set by the first payout and cleared only in HideWidget; while it is set, ShowWidget
        /// keeps the current group visibility and AddMoneyFromTag does nothing.
        /// </summary>
        private bool m_received;

        public Button MultiplierYesButton => m_multiplierYesButton;

        public Button MultiplierNoButton => m_NoThanksButton;

        /// <summary>
        /// The m_isShortNoMultiplier flag picks which of the two continue or replay buttons is
        /// exposed, matching the ConditionalField attributes that show only one of each pair.
        /// </summary>
        public Button NoMultiplierContinue => m_isShortNoMultiplier ? m_noMultiplierContinueShort : m_noMultiplierContinue;

        public Button NoMultiplierReplay => m_isShortNoMultiplier ? m_noMultiplierReplayShort : m_noMultiplierReplay;
        
        public int Multiplier => ParsedData.Multiplier;

        [Inject] protected ResultScreenData ResultScreenData { get; }

        [Inject] protected UIManager UiManager { get; }
        
        [Inject] protected LevelMultipliersConfig LevelMultipliersConfig { get; }
        [Inject] protected ResultScreenConfig ResultScreenConfig { get; }

        [Inject] protected IAds Ads { get; }
        [Inject] protected User User { get; }
        [Inject] protected IAnalytics Analytics { get; }
        [Inject] protected ILevelResult LevelResult { get; }

        public override void ShowWidget(UIPanelData data = null, bool immediate = false)
        {
            base.ShowWidget(data, immediate);
            m_moneyProfitText.text = ParsedData.SoftMoneyProfit.ToString();
            // The multiplied figure is shown up front, e.g. a profit of 50 with a multiplier of 3
            // displays 150 next to the yes button.
            m_multiplierProfitText.text = (ParsedData.SoftMoneyProfit * Multiplier).ToString();
            m_multiplierYesTitleText.text = Multiplier.ToString();
            
            m_NoThanksButton.onClick.AddListener(OnMultiplierNoButtonClicked);
            m_multiplierYesButton.onClick.AddListener(OnMultiplierYesButtonClicked);
            if (m_noMultiplierContinue) m_noMultiplierContinue.onClick.AddListener(OnNoMultiplierContinueClicked);
            if (m_noMultiplierContinueShort) m_noMultiplierContinueShort.onClick.AddListener(OnNoMultiplierContinueClicked);
            if (m_noMultiplierReplay) m_noMultiplierReplay.onClick.AddListener(OnReplayClicked);
            if (m_noMultiplierReplayShort) m_noMultiplierReplayShort.onClick.AddListener(OnReplayClicked);
            
            // Once coins were paid since the last hide, the group choice below is skipped so a
            // re-show does not reopen the multiplier offer.
            if(m_received)
                return;

            if (ParsedData.IsWin)
            {
                m_noMultiplierRectTransform.gameObject.SetActive(false);
                CheckPlacementAndShow();
            }
            else
            {
                m_multiplierRectTransform.gameObject.SetActive(false);
                m_noMultiplierRectTransform.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// False here leaves finishing to OnCoinsAnimEnded, which calls FinishAnimation only after
        /// the coins animation ends.
        /// </summary>
        protected override bool FinishesOnShow => false;

        public override void HideWidget(bool immediate = false)
        {
            m_received = false;
            base.HideWidget(immediate);
            m_NoThanksButton.onClick.RemoveListener(OnMultiplierNoButtonClicked);
            m_multiplierYesButton.onClick.RemoveListener(OnMultiplierYesButtonClicked);
            if (m_noMultiplierContinue) m_noMultiplierContinue.onClick.RemoveListener(OnNoMultiplierContinueClicked);
            if (m_noMultiplierContinueShort) m_noMultiplierContinueShort.onClick.RemoveListener(OnNoMultiplierContinueClicked);
            if (m_noMultiplierReplay) m_noMultiplierReplay.onClick.RemoveListener(OnReplayClicked);
            if (m_noMultiplierReplayShort) m_noMultiplierReplayShort.onClick.RemoveListener(OnReplayClicked);
        }

        private void OnMultiplierYesButtonClicked()
        {
            // The lambda that logs success pays the multiplied amount, and the other two callbacks
            // pay the base amount; since AddMoneyFromTag pays once, only the first callback to run
            // counts.
            Ads.TryShowRewardedVideo(() => AddMoneyFromTag(ParsedData.SoftMoneyProfit), null, () =>
            {
                Debug.Log("VideoAds Success");
                AddMoneyFromTag(ParsedData.SoftMoneyProfit * Multiplier);
            }, error => AddMoneyFromTag(ParsedData.SoftMoneyProfit), m_placementPopupName);
        }

        private void OnMultiplierNoButtonClicked()
        {
            // Declining switches to the continue group and pays the base amount at once, so a
            // later Continue click is ignored by the payout flag.
            m_multiplierRectTransform.gameObject.SetActive(false);
            m_noMultiplierRectTransform.gameObject.SetActive(true);
            AddMoneyFromTag(ParsedData.SoftMoneyProfit);
        }

        private void OnNoMultiplierContinueClicked()
        {
            AddMoneyFromTag(ParsedData.SoftMoneyProfit);
        }

        private void OnReplayClicked()
        {
            // Replay pays no coins; it shows an interstitial and then fires ReplaySignal.
            Ads.ShowInterstitial(m_placementPopupName);
            SignalBus.Fire(new ReplaySignal());
        }

        private void CheckPlacementAndShow()
        {
            // The offer needs both an available rewarded video and a level number divisible by the
            // config step, e.g. with a step of 3 only levels 3, 6, 9 and so on offer it.
            bool offer = Ads.IsRewardedVideoAvailable && User.Data.CurrentLevelNumber % LevelMultipliersConfig.m_showMultiplierEachLevel == 0;
            m_multiplierRectTransform.gameObject.SetActive(offer);
            m_noMultiplierRectTransform.gameObject.SetActive(!offer);
        }
        
        // Pays the coins once: credits and saves them, and flies them to the coins panel.
        private void AddMoneyFromTag(double money, Transform coinsTag = null)
        {
            if (m_received)
                return;
            // The flag is set before anything else, so any later call, such as the Continue button
            // after the video callback, returns at once.
            m_received = true;

            // The credit is saved immediately, before the coins panel or its animation starts.
            User.CoinsCount += money;
            User.Save();
            // The CoinsAwaiter is fired only once the coins panel is shown; every caller here
            // passes no coinsTag, so the target tag comes from the CoinsPanel found in the scene.
            UiManager.ShowPanel(UIPanels.CoinsPanel, new CoinsPanel.CoinsPanelData { AnchorPosition = m_coinsPanelAnchorPosition }, null,
                () => SignalBus.Fire(new CoinsAwaiter { Tag = coinsTag ? coinsTag : FindObjectOfType<CoinsPanel>().TargetTag, PreparedCoins = money, Callback = OnCoinsAnimEnded }));
        }

        private void OnCoinsAnimEnded()
        {
            FinishAnimation();
        }
    }
}
