using System;
using System.Linq;
using AssetsContent.Scripts.Coins;
using AssetsContent.Scripts.Game.Components.VFX;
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
        private bool interactable;

        [Inject] private ShopModel shopModel;
        [Inject] private User user;
        [Inject] private CustomGameConfig customGameConfig;
        [Inject] private IAds ads;
        [Inject] private UIManager uIManager;
        [Inject] private SignalBus signalBus;

        public override void Initialize(UIPanelData data = null) {
            interactable = true;

            foreach (var button in FindObjectsOfType<Button>()) {
                button.interactable = false;
            }

            shopModel.UpdateData();

            m_shopTabController.OnClicked += ProcessShopTabClicked;
            exitBtn.onClick.AddListener(ProcessExitClicked);
            GetComponentInChildren<CanvasScaler>().matchWidthOrHeight = Math.Min((float)Screen.width / Screen.height / 0.5625f, 1);
            
            
                m_shopCategoryController.ItemClicked += ProcessItemClicked;
                m_shopCategoryController.Initialize();
        }

        public override void DeInitialize() {
            m_shopTabController.OnClicked -= ProcessShopTabClicked;
            exitBtn.onClick.RemoveListener(ProcessExitClicked);
            adBtn.onClick.RemoveListener(ProcessAdClicked);
            randomBtn.onClick.RemoveListener(ProcessRandomClicked);

            m_shopCategoryController.ItemClicked -= ProcessItemClicked;
            m_shopCategoryController.DeInitialize();
            m_shopTabController.gameObject.SetActive(true);
        }

        private void OnDisable() {
            foreach (var button in FindObjectsOfType<Button>()) {
                button.interactable = true;
            }
        }

        private void OnDestroy() {
            errorWidget.owner = null;
        }

        public override void ShowPanel(bool showInstance = false) {
            user.isInInterWindow = true;
            foreach (var button in FindObjectsOfType<Button>()) {
                button.interactable = false;
            }

            base.ShowPanel();

            shopModel.SendOpenShopEvent();
            
            m_shopCategoryController.Show(ESkinType.Drill);
            openedCategory = ESkinType.Drill;
            
            ProcessShopTabClicked();
            
        }

        public override void HidePanel(bool hideInstance = false) {
            skinApplier.Cancel();

            shopModel.SendCloseShopEvent();

            foreach (var button in FindObjectsOfType<Button>()) {
                if (button == null)
                    continue;
                button.interactable = true;
            }

            user.isInInterWindow = false;

            base.HidePanel();
        }

        private void Generate() {
            errorWidget.owner = this;

            m_shopCategoryController.DeInitialize();

            m_shopCategoryController.Initialize();
            m_shopCategoryController.ItemClicked += ProcessItemClicked;

            generated = true;
        }

        private void UpdateView() {
        }

        private void ProcessShopTabClicked() {
            ShowCategory();
        }

        private void ProcessRandomClicked() {
            if (!interactable) {
                return;
            }

            interactable = false;

            if (openedCategory == ESkinType.Drill) {
                var result = shopModel.TryUnlockRandomDrillSkin(customGameConfig.SkinsSalesConfig.Config.Idle);
                ProceedOpenRandomResult(result);
            }
        }

        private void ProceedOpenRandomResult(EShopWindowResultType resultType,
            Action successAction = null,
            Action failAction = null) {
            switch (resultType) {
                case EShopWindowResultType.NoMoreSkins: {
                        interactable = true;
                        failAction?.Invoke();
                        break;
                    }
                case EShopWindowResultType.HaveNoEnoughCoins: {
                        errorWidget.owner = null;
                        errorWidget.owner = this;
                        failAction?.Invoke();
                        break;
                    }
                case EShopWindowResultType.Success: {
                        Generate();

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

            void Reward() {
                var reward = 10;
                AddMoneyFromTag(reward);
                signalBus.Fire(new VideoRewardWatchedSignal());
            }

            void FailAction() {
                interactable = true;
            }

            Action onShowRewardedAction = () =>
                {
                AudioManager.Instance.MuteSound();
                AudioManager.Instance.MuteAmbient();
                ads.TryShowRewarded(AdsPlacement.SpendAddedMoneyForUnboxing, rewardAction: Reward,
                    onVideoStartedAction: () => { }, onVideoFailedToStart: () => ProcessRandomClicked());

                AudioManager.Instance.UnmuteSound();
                AudioManager.Instance.UnmuteAmbient();
                };

            uIManager.OpenPanel<ShowAdPopupWindow>(new ShowAdPopupWindowData {
                OnWatchAdAction = onShowRewardedAction,
                OnCancelAction = FailAction
            });
        }

        private void ProcessExitClicked() {
            ads.TryShowInterstitial(AdsPlacement.LeaveShop, () => HidePanel());
        }

        private void ProcessItemClicked(ESkinType skinType, string itemId) {
            shopModel.TryEquipDrill(itemId);
            UpdateView();
        }

        private void ShowCategory() {
            Generate();
            shopModel.DisableNotify(openedCategory);
            m_shopCategoryController.Show(openedCategory);
            m_shopTabController.gameObject.SetActive(false);
        }

        private void OnErrorWidgetStart() {
            interactable = false;
        }

        private void OnErrorWidgetEnd() {
            interactable = true;
        }

        private void AddMoneyFromTag(double money, Transform coinsTag = null) {
            interactable = false;
            user.AddCoins(money);
        }

    }
}
