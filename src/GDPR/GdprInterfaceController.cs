/*
 * Runs the first-run consent screen. Initialize shows the view, puts the minimum age into the
 * welcome text and wires the two link buttons, the acceptance toggle and the confirm button. The
 * confirm button's interactable state follows the toggle. Confirming passes acceptance to
 * GdprController and then destroys the view.
 */
using System;
using Raldetra.Core.Analytics;
using UnityEngine;

namespace GDPR
{
    public class GdprInterfaceController
    {
        /// <summary>
        /// Holds the view, the GdprController that receives acceptance, and the link settings used
        /// by the two link buttons.
        /// </summary>
        private readonly GdprInterfaceControllerData m_gdprInterfaceControllerData;

        public class GdprInterfaceControllerData
        {
            public GdprInterfaceView View;
            public GdprController GdprController;
            public GdprLinksSettings GdprLinksSettings;
        }

        public GdprInterfaceController(GdprInterfaceControllerData gdprInterfaceControllerData)
        {
            m_gdprInterfaceControllerData = gdprInterfaceControllerData;
        }

        public void Initialize(string minAge)
        {
            m_gdprInterfaceControllerData.View.gameObject.SetActive(true);
            // String.Format puts minAge into the localized text, so the age appears only where
            // that text has a {0} placeholder.
            m_gdprInterfaceControllerData.View.WelcomeText.text = String.Format((string)LocalizationManager.Localization["Welcome_1"], minAge);

            // Listeners are added, never removed, so calling Initialize again on the same view
            // makes each click run its handler twice.
            m_gdprInterfaceControllerData.View.OpenTermsOfUse.onClick.AddListener(OnOpenTermsOfUseClick);
            m_gdprInterfaceControllerData.View.OpenPrivacyPolicy.onClick.AddListener(OnOpenPrivacyPolicyClick);
            m_gdprInterfaceControllerData.View.AcceptPrivacyPolicy.onValueChanged.AddListener(OnChangePrivacyPolicyToggle);
            // Each showing starts with the policy not accepted, after the toggle listener is
            // already attached.
            m_gdprInterfaceControllerData.View.AcceptPrivacyPolicy.IsOn = false;
            m_gdprInterfaceControllerData.View.ConfirmButton.onClick.AddListener(OnConfirmButtonClick);
        }

        private void OnOpenTermsOfUseClick()
        {
            Application.OpenURL(m_gdprInterfaceControllerData.GdprLinksSettings.TermsOfUseLink);
        }

        private void OnOpenPrivacyPolicyClick()
        {
            Application.OpenURL(m_gdprInterfaceControllerData.GdprLinksSettings.PrivacyPolicyLink);
        }

        /// <summary>
        /// Links the toggle to the button, so confirming is possible only while the toggle is on.
        /// </summary>
        private void OnChangePrivacyPolicyToggle(bool accept)
        {
            m_gdprInterfaceControllerData.View.ConfirmButton.interactable = accept;
        }

        private void OnConfirmButtonClick()
        {
            // Acceptance is passed on before the view goes away. Destroy removes the view's
            // GameObject at the end of the frame.
            m_gdprInterfaceControllerData.GdprController.AcceptPrivacyPolicy(true, true);
            m_gdprInterfaceControllerData.View.Destroy();
        }
    }
}
