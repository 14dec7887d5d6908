/*
 * Offers the current progress skin in exchange for watching a rewarded ad. Showing the panel wires
 * up the ad and no-thanks buttons, hides the no-thanks button, and reveals it again after a
 * real-time delay. A successful ad asks RewardSkinModel to unlock the current skin and pick the
 * next one, shows the SkinApplier, and hides the panel through UIManager. Choosing no-thanks only
 * hides the panel. The interactable flag blocks repeat ad requests while one is pending.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using AssetsContent.Scripts.Configs;
using AssetsContent.Scripts.Game.Skins;
using AssetsContent.Scripts.Game.Skins.Data;
using AssetsContent.Scripts.UI.Widgets;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using DG.Tweening;
using Modules.Core.Modules.Scripts.ReworkModules;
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
        
        /// <summary>
        /// False until the panel shows; cleared while an ad runs and once leaving starts.
        /// </summary>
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
            
            // Listeners are added on every show and removed in HidePanel, so each show keeps a
            // single registration.
            adBtn.OnClick.AddListener(OnAdClicked);
            noThanksBtn.OnClick.AddListener(OnNoThanksClicked);

            // Hidden so the player sees only the ad offer until the delay passes.
            noThanksBtn.Hide(true);

            interactable = true;

            StartCoroutine(ShowCloseButtonDelayed());
        }

        private IEnumerator ShowCloseButtonDelayed()
        {
            // A real-time wait ignores Time.timeScale, so the delay still passes while the game is
            // paused or slowed.
            yield return new WaitForSecondsRealtime(showCloseBtnDelay);
            noThanksBtn.Show();
        }

        public override void HidePanel(bool hideInstance = false)
        {
            base.HidePanel(hideInstance);
            
            adBtn.OnClick.RemoveListener(OnAdClicked);
            noThanksBtn.OnClick.RemoveListener(OnNoThanksClicked);
        }
        
        private void OnAdClicked()
        {
            // Drops clicks while an ad request is pending or the panel is leaving.
            if (!interactable) return;

            interactable = false;
            // The first callback turns clicks back on. Success and failure are handled by the
            // local functions below, and the placement name is passed through.
            ads.TryShowRewardedVideo(() => interactable = true, null, AdsRewardSucceed, AdsRewardFailed, placementPopupName);
            
            return;

            void AdsRewardSucceed()
            {
                // Stays false so a second reward cannot start before the panel hides.
                interactable = false;
                // The unlock must come first: the reset then picks the first still-locked entry,
                // which would otherwise be this same skin.
                rewardSkinModel.TryUnlockAndEquipCurrentProgressSkin();
                rewardSkinModel.ResetCurrentProgressIdAndGetNext();
                skinApplier.Show();
                ResetAndExit(); 
            }

            void AdsRewardFailed(string error)
            {
                // A failed ad lets the player try again.
                interactable = true;
            }
        }
        
        private void OnNoThanksClicked()
        {
            ResetAndExit();
        }
        
        private void ResetAndExit()
        {
            // Blocks any further clicks once leaving starts.
            interactable = false;
            uIManager.HidePanel(UIPanels.RewardSkinPanel);
        }
        
        
        private void OnApplicationQuit()
        {
            transform.rotation = startLocalRotate;
        }
    }
}
