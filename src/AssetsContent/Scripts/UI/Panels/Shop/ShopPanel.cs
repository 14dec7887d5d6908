/*
 * The shop screen that sits on top of the game UI. While it is shown, it disables every active
 * Button in the scene and flags the user as in an inter window. It lists player skins from
 * ShopModel, equips a skin on item click, buys a random locked skin for coins, and grants coins
 * for a rewarded ad. The interactable flag serialises the ad and random-skin actions. Every list
 * refresh goes through ShopModel.UpdateData before reading GetDrillsData.
 */
using System;
using System.Linq;
using AssetsContent.Scripts.Game.Skins;
using AssetsContent.Scripts.UI.Widgets;
using Raldetra.Core.Ads;
using Raldetra.GameCore.Model;
using Modules.Core.Modules.Scripts.Model.User;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Random = System.Random;

namespace AssetsContent.Scripts.UI.Panels.Shop {
    public class ShopPanel : UIPanel {
        [SerializeField, Header("Back button")] private string m_placementPopupName;
        [SerializeField] ParticleSystem m_skinUnlockParticles;
        [SerializeField] private Button exitBtn;
        [SerializeField] private ButtonWidget adBtn;
        [SerializeField] private ButtonWidget randomBtn;
        [SerializeField] private ShopTabController m_shopTabController;
        [SerializeField] private ShopCategoryController m_shopCategoryController;
        [SerializeField] private ErrorWidget errorWidget;
        [SerializeField] private SkinApplier skinApplier;

        private bool generated;
        private ESkinType openedCategory;
        /// <summary>
        /// Gate against overlapping actions: cleared when an ad or random purchase starts, and
        /// restored by success, ad reward or failure, or the end of the error widget.
        /// </summary>
        private bool interactable;

        [Inject] private ShopModel shopModel;
        [Inject] private User user;
        [Inject] private CustomGameConfig customGameConfig;
        [Inject] private IAds ads;
        [Inject] private UIManager uIManager;
        [Inject] private SignalBus signalBus;

        public override void Initialize(UIPanelData data = null) {
            interactable = true;

            // Disables every active Button in the scene; OnDisable and HidePanel enable them
            // again.
            foreach (var button in FindObjectsOfType<Button>()) {
                button.interactable = false;
            }

            shopModel.UpdateData();

            m_shopTabController.OnClicked += ProcessShopTabClicked;
            exitBtn.onClick.AddListener(ProcessExitClicked);
            adBtn.OnClick.AddListener(ProcessAdClicked);
            randomBtn.OnClick.AddListener(ProcessRandomClicked);
            errorWidget.OnStart += OnErrorWidgetStart;
            errorWidget.OnEnd += OnErrorWidgetEnd;
            // The aspect ratio is scaled against 9:16 and capped at 1. For example, 1080x2400
            // gives 0.45/0.5625 = 0.8, while 1080x1920 and wider screens give 1.
            GetComponentInChildren<CanvasScaler>(true).matchWidthOrHeight = Math.Min((float)Screen.width / Screen.height / 0.5625f, 1);
            
            
                // Builds the item views from data refreshed by the UpdateData call above.
                m_shopCategoryController.OnItemClicked += ProcessItemClicked;
                m_shopCategoryController.Generate(shopModel.GetDrillsData());
        }

        public override void DeInitialize() {
            m_shopTabController.OnClicked -= ProcessShopTabClicked;
            exitBtn.onClick.RemoveListener(ProcessExitClicked);
            adBtn.OnClick.RemoveListener(ProcessAdClicked);
            randomBtn.OnClick.RemoveListener(ProcessRandomClicked);
            errorWidget.OnStart -= OnErrorWidgetStart;
            errorWidget.OnEnd -= OnErrorWidgetEnd;

            m_shopCategoryController.OnItemClicked -= ProcessItemClicked;
            m_shopCategoryController.DeInitialize();
            // Restores the tab controller that ShowCategory hides.
            m_shopTabController.gameObject.SetActive(true);
        }

        private void OnDisable() {
            foreach (var button in FindObjectsOfType<Button>()) {
                button.interactable = true;
            }
        }

        public override void ShowPanel(bool showInstance = false) {
            // Cleared again in HidePanel.
            user.isInInterWindow = true;
            foreach (var button in FindObjectsOfType<Button>()) {
                button.interactable = false;
            }

            base.ShowPanel();

            shopModel.SendOpenShopEvent();
            
            m_shopCategoryController.gameObject.SetActive(true);
            openedCategory = ESkinType.PlayerSkin;
            
            // Opens the skin list right away, rebuilding it and clearing its notification flag.
            ProcessShopTabClicked();
            
        }

        public override void HidePanel(bool hideInstance = false) {
            skinApplier.Hide();

            shopModel.SendCloseShopEvent();

            foreach (var button in FindObjectsOfType<Button>()) {
                // Skips buttons whose objects were destroyed, since Unity objects compare equal to
                // null after destruction.
                if (button == null)
                    continue;
                button.interactable = true;
            }

            user.isInInterWindow = false;

            base.HidePanel();
        }

        /// <summary>
        /// Tears down and recreates all item views, then UpdateView refreshes the model again and
        /// applies statuses.
        /// </summary>
        private void Generate() {
            shopModel.UpdateData();
            m_shopCategoryController.DeInitialize();

            m_shopCategoryController.Generate(shopModel.GetDrillsData());
            UpdateView();

            generated = true;
        }

        private void UpdateView() {
            shopModel.UpdateData();
            m_shopCategoryController.UpdateData(shopModel.GetDrillsData());
            skinApplier.Show();
            randomBtn.SetText(customGameConfig.RandomSkinCost.ToString());
        }

        private void ProcessShopTabClicked() {
            ShowCategory();
        }

        private void ProcessRandomClicked() {
            if (!interactable) {
                return;
            }

            // On NoSkins or NoMoney the flag returns only when the error widget raises OnEnd;
            // Success resets it at once.
            interactable = false;

            if (openedCategory == ESkinType.PlayerSkin) {
                var result = shopModel.TryUnlockRandomDrillSkin(customGameConfig.RandomSkinCost);
                ProceedOpenRandomResult(result);
            }
        }

        /// <summary>
        /// The actions are optional, and the random-skin path passes neither.
        /// </summary>
        private void ProceedOpenRandomResult(EShopWindowResultType resultType,
            Action successAction = null,
            Action failAction = null) {
            switch (resultType) {
                case EShopWindowResultType.NoSkins: {
                        errorWidget.ShowError("No skins left");
                        failAction?.Invoke();
                        break;
                    }
                case EShopWindowResultType.NoMoney: {
                        errorWidget.ShowError("Not enough coins");
                        failAction?.Invoke();
                        break;
                    }
                case EShopWindowResultType.Success: {
                        // Regenerates the list so the newly unlocked skin shows as Unlocked.
                        Generate();
                        m_skinUnlockParticles.Play();
                        interactable = true;

                        successAction?.Invoke();
                        break;
                    }
            }
        }

        private void ProcessAdClicked() {
            if (!interactable) {
                return;
            }

            interactable = false;

            // Adds AdsCoinsAdd coins through AddMoneyFromTag, which also restores interactable,
            // then fires the reward signal.
            void Reward() {
                var reward = customGameConfig.AdsCoinsAdd;
                AddMoneyFromTag(reward);
                signalBus.Fire(new VideoRewardWatchedSignal());
            }

            void FailAction() {
                interactable = true;
            }

            // FailAction fills two callback slots, the second discarding its argument, so input
            // comes back when the ad does not complete.
            ads.TryShowRewardedVideo(FailAction, null, Reward, _ => FailAction(), m_placementPopupName);
        }

        private void ProcessExitClicked() {
            // The interstitial is requested before the panel hides, using the same placement name.
            ads.ShowInterstitial(m_placementPopupName);
            HidePanel();
        }

        private void ProcessItemClicked(ESkinType skinType, string itemId) {
            // The view refresh moves the Selected status to the equipped skin.
            shopModel.TryEquipDrill(itemId);
            UpdateView();
        }

        private void ShowCategory() {
            Generate();
            shopModel.DisableNotify(openedCategory);
            m_shopCategoryController.gameObject.SetActive(true);
            // Hides the tab controller while the category list is shown.
            m_shopTabController.gameObject.SetActive(false);
        }

        private void OnErrorWidgetStart() {
            interactable = false;
        }

        private void OnErrorWidgetEnd() {
            interactable = true;
        }

        /// <summary>
        /// Also re-enables input, which ends the ad reward flow; coinsTag is not used.
        /// </summary>
        private void AddMoneyFromTag(double money, Transform coinsTag = null) {
            interactable = true;
            user.CoinsCount += money;
        }

    }
}
