/*
 * Holds inspector-assigned references for a privacy settings window and exposes them read-only.
 * These are two CustomToggles for sharing ad and analytics data, text fields for partner links, a
 * confirmation screen and four buttons. The view adds no listeners or logic, so other code wires
 * its behaviour.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace GDPR
{
    public class PrivacySettingsWindowView : MonoBehaviour
    {
        [SerializeField] private GameObject confirmationScreen;
        [SerializeField] private CustomToggle shareAdvertisementDataToggle;
        [SerializeField] private CustomToggle shareAnalyticsAndSupportDataToggle;
        [SerializeField] private TextMeshProUGUI adsPartnersLinks;
        [SerializeField] private TextMeshProUGUI analyticsPartnersLinks;
        [SerializeField] private Button saveMyChoicesButton;
        [SerializeField] private Button backToSettingsButton;
        [SerializeField] private Button backToChoicesButton;
        [SerializeField] private Button confirmChangesButton;

       

        /// <summary>
        /// These getters prevent reassigning which object the view points at, but callers can still
        /// change the objects themselves.
        /// </summary>
        public GameObject ConfirmationScreen => confirmationScreen;
        public CustomToggle ShareAdvertisementDataToggle => shareAdvertisementDataToggle;
        public CustomToggle ShareAnalyticsAndSupportDataToggle => shareAnalyticsAndSupportDataToggle;
        public TextMeshProUGUI AdsPartnersLinks => adsPartnersLinks;
        public TextMeshProUGUI AnalyticsPartnersLinks => analyticsPartnersLinks;
        public Button SaveMyChoicesButton => saveMyChoicesButton;
        public Button BackToSettingsButton => backToSettingsButton;
        public Button BackToChoicesButton => backToChoicesButton;
        public Button ConfirmChangesButton => confirmChangesButton;
    }
}
