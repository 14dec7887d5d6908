using System;
using Raldetra.Core.Analytics;
using UnityEngine;

namespace GDPR
{
    public class GdprInterfaceController
    {
        private readonly GdprInterfaceControllerData m_gdprInterfaceControllerData;

        public class GdprInterfaceControllerData
        {
            public GdprInterfaceView View;
            public GdprController GdprController;
            public GdprLinksSettings GdprLinksSettings;
        }

        public void Initialize(string minAge)
        {
            m_gdprInterfaceControllerData.View.WelcomeText.text = String.Format((string)LocalizationManager.Localization["Welcome_1"], minAge);

            m_gdprInterfaceControllerData.View.OpenTermsOfUse.gameObject.GetOrAddComponent<ClickEvent>().AddListener(OnOpenTermsOfUseClick);
            m_gdprInterfaceControllerData.View.OpenPrivacyPolicy.gameObject.GetOrAddComponent<ClickEvent>().AddListener(OnOpenPrivacyPolicyClick);
            m_gdprInterfaceControllerData.View.AcceptPrivacyPolicy.OnChangeToggle.AddListener(OnChangePrivacyPolicyToggle);
            m_gdprInterfaceControllerData.View.ConfirmButton.onClick.AddListener(OnConfirmButtonClick);
        }

        private void OnOpenTermsOfUseClick()
        {
            Application.OpenURL(m_gdprInterfaceControllerData.GdprLinksSettings.TermsOfUseURL);
        }

        private void OnOpenPrivacyPolicyClick()
        {
            Application.OpenURL(m_gdprInterfaceControllerData.GdprLinksSettings.PrivacyPolicyURL);
        }

        private void OnChangePrivacyPolicyToggle(bool accept)
        {
            m_gdprInterfaceControllerData.View.ConfirmButton.interactable = accept;
        }

        private void OnConfirmButtonClick()
        {
            m_gdprInterfaceControllerData.GdprController.AcceptPrivacyPolicy();
            m_gdprInterfaceControllerData.View.Destroy();
        }
    }
}
