using System;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Raldetra.Core.Audio;
using Raldetra.Core.Logging;
using Raldetra.Core.Ui;
using Raldetra.Core.Ui.Panels;
using Raldetra.Core.Ui.Widgets;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.ResultScreen.DataModel;
using Raldetra.ResultScreen.UI.Data;
using Raldetra.ResultScreen.Configs;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.UIStrings;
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
        
        private bool m_received;

        public Button MultiplierYesButton => m_multiplierYesButton;

        public Button MultiplierNoButton => m_NoThanksButton;

        public Button NoMultiplierContinue => m_isShortNoMultiplier ? m_noMultiplierContinueShort : m_noMultiplierContinue;

        public Button NoMultiplierReplay => m_isShortNoMultiplier ? m_noMultiplierReplayShort : m_noMultiplierReplay;
        
        public int Multiplier => 2;

        [Inject] protected ResultScreenData ResultScreenData { get; }

        [Inject] protected UIManager UiManager { get; }
        
        [Inject] protected LevelMultipliersConfig LevelMultipliersConfig { get; }
        [Inject] protected ResultScreenConfig ResultScreenConfig { get; }

        [Inject] protected IAds Ads { get; }
        [Inject] protected User User { get; }
        [Inject] protected IAnalytics Analytics { get; }
        [Inject] protected SignalBus SignalBus { get; }
        [Inject] protected ILevelResult LevelResult { get; }
        
        [Inject] protected UIManager UIManager { get; }

        public override void ShowWidget(UIPanelData data = null, bool immediate = false)
        {
            base.ShowWidget(data, immediate);
            m_moneyProfitText.text = ResultScreenData.Gold.ToString();
            m_multiplierProfitText.text = ResultScreenData.Gold.ToString();
            m_multiplierYesTitleText.text = LevelMultipliersConfig.GetMultiplier(new CurrencyType(CoinType.Gold), 
                new System.Random((int)ResultScreenData.Gold)).ToString();
            
            m_NoThanksButton.onClick.AddListener(OnMultiplierNoButtonClicked);
            m_multiplierYesButton.onClick.AddListener(OnMultiplierYesButtonClicked);
            m_noMultiplierContinue.onClick.AddListener(OnNoMultiplierContinueClicked);
            m_noMultiplierContinueShort.onClick.AddListener(OnNoMultiplierContinueClicked);
            m_noMultiplierReplay.onClick.AddListener(OnReplayClicked);
            m_noMultiplierReplayShort.onClick.AddListener(OnReplayClicked);
            
            if(m_received)
                return;

            if (ResultScreenData.AssociatedParameterData.IsPositiveResult)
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

        private void OnDisable()
        {
            m_NoThanksButton.onClick.RemoveListener(OnMultiplierNoButtonClicked);
            m_multiplierYesButton.onClick.RemoveListener(OnMultiplierYesButtonClicked);
            m_noMultiplierContinue.onClick.RemoveListener(OnNoMultiplierContinueClicked);
            m_noMultiplierContinueShort.onClick.RemoveListener(OnNoMultiplierContinueClicked);
            m_noMultiplierReplay.onClick.RemoveListener(OnReplayClicked);
            m_noMultiplierReplayShort.onClick.RemoveListener(OnReplayClicked);
        }

        private void OnMultiplierYesButtonClicked()
        {
            Log("VideoAds Success");

            m_received = true;
            AddMoneyFromTag((double) ResultScreenData.Gold, null);
            ResultScreenData.Gold *= Multiplier;
            Ads.ShowInterstitial((success) =>
            {
                m_route.ClosePanel();

                var data = new ResultScreenData(LevelResult)
                {
                    RewardCoins = (int)ResultScreenData.RewardCoins * Multiplier,
                };
                UiManager.ShowPanel(RaldetraResultScreenUi.ResultScreen, new ResultScreenPanelData(data));

                if (success)
                    DelayedCallUtility.Invoke(0.5f, () => Analytics.SendAd(Ads.GetProcessedAdType()));
            });
        }

        private void OnMultiplierNoButtonClicked()
        {
            m_multiplierRectTransform.gameObject.SetActive(false);
            m_noMultiplierRectTransform.gameObject.SetActive(true);
        }

        private void OnNoMultiplierContinueClicked()
        {
            m_route.ClosePanel();

            var data = new ResultScreenData(LevelResult) { RewardCoins = (int)ResultScreenData.RewardCoins };
            UiManager.ShowPanel(RaldetraResultScreenUi.ResultScreen, new ResultScreenPanelData(data));
        }

        private void OnReplayClicked()
        {
            Ads.ShowInterstitial((success) =>
            {
                m_route.ClosePanel();
                SignalBus.Fire(new ReplaySignal());
                if (success)
                    DelayedCallUtility.Invoke(0.5f, () => Analytics.SendAd(Ads.GetProcessedAdType()));
            });
        }
        
        private void AddMoneyFromTag(double money, Transform coinsTag = null)
        {
            UiManager.ShowPanel(RaldetraKernelUi.GlobalCoinsPanel, new GlobalCoinsPanelData(money, coinsTag,
                m_coinsPanelAnchorPosition, OnCoinsAnimEnded));
            User.Coins.Add((float)money);
            User.Save();
        }

        private void OnCoinsAnimEnded()
        {
        }

        private void Update()
        {
            IInputAudio input = AudioController.Input;
            if(input.IsMute != true)
                if (AudioController.Input.IsCurrentlyMute == false)
                    AudioController.Input.SetMuteState(true);
        }
    }
}
