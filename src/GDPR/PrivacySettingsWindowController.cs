/*
 * Controls the privacy settings window. Its two toggles write straight into GdprModel as they
 * change. The confirm button applies at once when both sharing options are on, and otherwise opens
 * a confirmation screen first. Applying reports the analytics choice, copies the advertising
 * choice into ShareAdvertisementDataNotify and hides the window. Initialize is called once to wire
 * the confirm button, and Show refreshes the toggles and partner links each time the window opens.
 */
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
            public IAnalytics Analytics;
        }

        private readonly PrivacySettingsWindowControllerData m_privacySettingsWindowControllerData;

        public PrivacySettingsWindowController(PrivacySettingsWindowControllerData privacySettingsWindowControllerData)
        {
            m_privacySettingsWindowControllerData = privacySettingsWindowControllerData;
        }

        public void Initialize()
        {
            InitializeChoices();

            m_privacySettingsWindowControllerData.View.ConfirmChangesButton.onClick.AddListener(
                OnConfirmChangesButtonClick);
        }

        private void InitializeChoices()
        {
            // Listeners are removed before IsOn is set, so loading the model value cannot trigger
            // a write back. Adding them again afterwards keeps exactly one listener per toggle
            // across repeated calls.
            m_privacySettingsWindowControllerData.View.ShareAdvertisementDataToggle.onValueChanged.RemoveAllListeners();
            m_privacySettingsWindowControllerData.View.ShareAdvertisementDataToggle.IsOn = m_privacySettingsWindowControllerData.GdprModel.ShareAdvertisementData;
            m_privacySettingsWindowControllerData.View.ShareAdvertisementDataToggle.onValueChanged.AddListener(isOn => m_privacySettingsWindowControllerData.GdprModel.ShareAdvertisementData = isOn);

            m_privacySettingsWindowControllerData.View.ShareAnalyticsAndSupportDataToggle.onValueChanged.RemoveAllListeners();
            m_privacySettingsWindowControllerData.View.ShareAnalyticsAndSupportDataToggle.IsOn = m_privacySettingsWindowControllerData.GdprModel.ShareAnalyticsAndSupportData;
            m_privacySettingsWindowControllerData.View.ShareAnalyticsAndSupportDataToggle.onValueChanged.AddListener(isOn => m_privacySettingsWindowControllerData.GdprModel.ShareAnalyticsAndSupportData = isOn);
        }

        private void OnConfirmChangesButtonClick()
        {
            // Only the case with both toggles on skips the confirmation screen. For example,
            // advertising on with analytics off takes the else branch.
            if (m_privacySettingsWindowControllerData.GdprModel.ShareAdvertisementData && m_privacySettingsWindowControllerData.GdprModel.ShareAnalyticsAndSupportData)
            {
                ApplyChanges();
            }
            else
            {
                m_privacySettingsWindowControllerData.View.ConfirmationScreen.SetActive(true);

                // Each handler is removed before it is added, so opening the confirmation screen
                // repeatedly still runs it once per click.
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
            // The analytics status follows the model flag: true gives Enabled and false gives
            // Disabled.
            m_privacySettingsWindowControllerData.Analytics.OnShareAnalyticsDataValueSet(m_privacySettingsWindowControllerData.GdprModel.ShareAnalyticsAndSupportData ? AnalyticsStatus.Enabled : AnalyticsStatus.Disabled);
            // Toggling changes only ShareAdvertisementData. The value reaches
            // ShareAdvertisementDataNotify only when changes are applied.
            m_privacySettingsWindowControllerData.GdprModel.ShareAdvertisementDataNotify = m_privacySettingsWindowControllerData.GdprModel.ShareAdvertisementData;

            CloseWindow();
        }

        private void OnBackToChoicesButtonClick()
        {
            // Returns to the toggles and keeps the edited values.
            m_privacySettingsWindowControllerData.View.ConfirmationScreen.SetActive(false);
        }

        private void OnBackToSettingsButtonClick()
        {
            // Because the toggles write to the model as they change, reloading them shows the
            // current edited values, not the values from before the window opened.
            m_privacySettingsWindowControllerData.View.ConfirmationScreen.SetActive(false);

            InitializeChoices();
        }

        private void OnSaveMyChoicesButtonClick()
        {
            // Applies the choices even though at least one option is off.
            ApplyChanges();
        }

        private void InitializePartnersLink()
        {
            // The partner link texts are rebuilt from the link settings on every Show.
            m_privacySettingsWindowControllerData.View.AdsPartnersLinks.text = m_privacySettingsWindowControllerData.GdprLinksSettings.GetAdsUrlsText();
            m_privacySettingsWindowControllerData.View.AnalyticsPartnersLinks.text = m_privacySettingsWindowControllerData.GdprLinksSettings.GetSupportUrlsText();
        }

        private void CloseWindow()
        {
            // Only deactivates the view, so Show can reopen it with the confirm button's listener
            // still attached.
            m_privacySettingsWindowControllerData.View.gameObject.SetActive(false);
        }

        public void Show()
        {
            m_privacySettingsWindowControllerData.View.gameObject.SetActive(true);

            InitializeChoices();
            InitializePartnersLink();
            // Each opening starts on the choices, not on the confirmation screen.
            m_privacySettingsWindowControllerData.View.ConfirmationScreen.SetActive(false);
        }
    }
}
