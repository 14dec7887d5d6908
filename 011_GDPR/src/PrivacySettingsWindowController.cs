using Raldetra.Core.Analytics;
using UnityEngine;
using UnityEngine.UI;

namespace GDPR
{
    public class PrivacySettingsWindowController
    {
        public class PrivacySettingsWindowControllerData
        {
            public GdprModel GdprModel;
            public GdprLinksSettings GdprLinksSettings;
            public Canvas MainCanvas;
            public PrivacySettingsWindowView View;
            public IAnalytics Analitics;
        }

        private PrivacySettingsWindowControllerData m_privacySettingsWindowControllerData;

        public void Initialize()
        {
            InitializeChoices();

            m_privacySettingsWindowControllerData.View.ConfirmChangesButton.onClick.AddListener(
                OnConfirmChangesButtonClick);
        }

        private void InitializeChoices()
        {
            m_privacySettingsWindowControllerData.View.AdService.IsOnByDefault(m_privacySettingsWindowControllerData.GdprModel.IsAdPersonalize);
            m_privacySettingsWindowControllerData.View.AdService.OnChangeToggle.AddListener(m_privacySettingsWindowControllerData.GdprModel.SetAdPersonalize);

            m_privacySettingsWindowControllerData.View.Required.IsOnByDefault(m_privacySettingsWindowControllerData.GdprModel.IsTermUsePrivacyPolicyAccept);
            m_privacySettingsWindowControllerData.View.Required.OnChangeToggle.AddListener(m_privacySettingsWindowControllerData.GdprModel.SetAcceptAnonymousAnalytics);

            m_privacySettingsWindowControllerData.View.Consent.IsOnByDefault(m_privacySettingsWindowControllerData.GdprModel.IsAdPersonalize && m_privacySettingsWindowControllerData.GdprModel.IsAnalyticsAccept);
            m_privacySettingsWindowControllerData.View.Consent.OnChangeToggle.AddListener(isOn =>
            {
                m_privacySettingsWindowControllerData.View.AdService.IsOn(isOn);
                m_privacySettingsWindowControllerData.GdprModel.SetAdPersonalize(isOn);
                m_privacySettingsWindowControllerData.GdprModel.SetAcceptAnonymousAnalytics(isOn);
            });
        }

        private void OnConfirmChangesButtonClick()
        {
            var changesAreApply = m_privacySettingsWindowControllerData.GdprModel.IsAdPersonalize && m_privacySettingsWindowControllerData.GdprModel.IsAnalyticsAccept;

            if (changesAreApply)
            {
                ApplyChanges();
            }
            else
            {
                m_privacySettingsWindowControllerData.View.OpenConfirmWindow();

                m_privacySettingsWindowControllerData.View.BackToChoicesButton.onClick.RemoveListener(
                    OnBackToChoicesButtonClick);
                m_privacySettingsWindowControllerData.View.BackToChoicesButton.onClick.AddListener(
                    OnBackToChoicesButtonClick);
                m_privacySettingsWindowControllerData.View.BackToSettingsButton.onClick.RemoveListener(
                    OnBackToSettingsButtonClick);
                m_privacySettingsWindowControllerData.View.BackToSettingsButton.onClick.AddListener(
                    OnBackToSettingsButtonClick);
                m_privacySettingsWindowControllerData.View.SaveMyChoicesButton.onClick.RemoveListener(
                    OnSaveMyChoicesButtonClick);
                m_privacySettingsWindowControllerData.View.SaveMyChoicesButton.onClick.AddListener(
                    OnSaveMyChoicesButtonClick);
            }
        }

        private void ApplyChanges()
        {
            m_privacySettingsWindowControllerData.Analitics.SetPersonalization(m_privacySettingsWindowControllerData.GdprModel.IsAdPersonalize);

            CloseWindow();
        }

        private void OnBackToChoicesButtonClick()
        {
            m_privacySettingsWindowControllerData.View.BackToChoices();
        }

        private void OnBackToSettingsButtonClick()
        {
            m_privacySettingsWindowControllerData.View.BackToMoreOptions();

            InitializeChoices();
        }

        private void OnSaveMyChoicesButtonClick()
        {
            ApplyChanges();
        }

        private void InitializePartnersLink()
        {
            var partnersButton = m_privacySettingsWindowControllerData.View.PartnersButton.gameObject
                .GetOrAddComponent<ClickEvent>();
            partnersButton.RemoveListeners();
            partnersButton.AddListener(() =>
                Application.OpenURL(m_privacySettingsWindowControllerData.GdprLinksSettings.PrivacyPolicyPartnerURL));
        }

        private void CloseWindow()
        {
            m_privacySettingsWindowControllerData.View.gameObject.SetActive(false);
        }

        public void Show()
        {
            m_privacySettingsWindowControllerData.View.gameObject.SetActive(true);

            InitializeChoices();
            InitializePartnersLink();
            m_privacySettingsWindowControllerData.View.GoToMoreOptions();
        }
    }
}
