using System.Collections;
using System.Runtime.CompilerServices;
using AssetsContent.Scripts.Configs;
using AssetsContent.Scripts.Game;
using AssetsContent.Scripts.Game.Chests;
using AssetsContent.Scripts.Game.Skins;
using AssetsContent.Scripts.Game.Skins.Data;
using AssetsContent.Scripts.UI.Panels.Game.Widgets.Chest;
using AssetsContent.Scripts.UI.Widgets;
using AssetsContent.Scripts.Utilities;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Raldetra.Core.Utilities.Extensions;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using Modules.Core.Modules.Scripts.ReworkModules;
using NiceVibrations;
using UI.RemoveUIs;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace AssetsContent.Scripts.UI.Panels.RewardSkin
{
    public class RewardSkinPanel : UIPanel
    {
        [Header("Common")]
        [SerializeField] private string placementPopupName;
        [SerializeField] private ButtonWidget adBtn;
        [SerializeField] private ButtonWidget noThanksBtn;
        [SerializeField] private RewardSkinClaimWidget claimWidget;
        [SerializeField] private SkinApplier skinApplier; 
        [SerializeField] private float showCloseBtnDelay; 
        
        [Inject] private RewardSkinModel rewardSkinModel;
        [Inject] private IAds ads;
        [Inject] private IAnalytics analytics;
        [Inject] private UIManager uIManager;
        [Inject] private ModulesController modulesController;
        
        private bool interactable = false;
        private Quaternion startLocalRotate;

        public override void Initialize(UIPanelData data = null)
        {
            base.Initialize(data);
        }

        public override void DeInitialize()
        {
            base.DeInitialize();
        }
        
        public override async void ShowPanel(bool showInstance = false)
        {
            base.ShowPanel(showInstance);
            
            adBtn.OnButtonClicked += OnAdClicked;
            noThanksBtn.OnButtonClicked += OnNoThanksClicked;

            noThanksBtn.Hide(true);

            interactable = false;

            StartCoroutine(ShowCloseButtonDelayed());
        }

        private IEnumerator ShowCloseButtonDelayed()
        {
            yield return new WaitForSecondsRealtime(showCloseBtnDelay);
            noThanksBtn.Show();
        }

        public override void HidePanel(bool hideInstance = false)
        {
            base.HidePanel(hideInstance);
            
            adBtn.OnButtonClicked -= OnAdClicked;
            noThanksBtn.OnButtonClicked -= OnNoThanksClicked;
        }
        
        private void OnAdClicked()
        {
            if (!interactable) return;

            var name = placementPopupName;
            ads.ShowRewarded(new AdsParams 
            {
                placement = name,
            }, AdsRewardSucceed, AdsRewardFailed);
            
            return;

            void AdsRewardSucceed()
            {
                interactable = false;
                ResetAndExit(); 
            }

            void AdsRewardFailed(string error)
            {
                interactable = true;
            }
        }
        
        private void OnNoThanksClicked()
        {
        }
        
        private void ResetAndExit()
        {
            modulesController.SpawnSkinDropped();

            interactable = false;
            uIManager.HidePanelByType<RewardSkinPanel>();
        }
        
        
        private void OnApplicationQuit()
        {
            transform.rotation = startLocalRotate;
        }
    }
}
