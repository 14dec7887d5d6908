/*
 * Holds the consent screen's inspector-assigned toggle, buttons, check marks and texts, and
 * exposes them read-only. GdprInterfaceController sets the welcome text, hooks the controls and
 * removes the screen through Destroy.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GDPR
{
    public class GdprInterfaceView : MonoBehaviour
    {
        [SerializeField] private CustomToggle acceptPrivacyPolicy;

        [SerializeField] private Button confirmButton;
        [SerializeField] private Button learnMoreButton;
        [SerializeField] private Button openTermsOfUse;
        [SerializeField] private Button openPrivacyPolicy;
        [SerializeField] private Transform checkMarks;

        [SerializeField] private TextMeshProUGUI welcomeText;
        [SerializeField] private TextMeshProUGUI explanationText;
        [SerializeField] private TextMeshProUGUI privacyPolicyText;

        public CustomToggle AcceptPrivacyPolicy => acceptPrivacyPolicy;
        public Button ConfirmButton => confirmButton;
        public Button OpenTermsOfUse => openTermsOfUse;
        public Button OpenPrivacyPolicy => openPrivacyPolicy;
        public Button LearnMoreButton => learnMoreButton;
        public Transform CheckMarks => checkMarks;
        public TextMeshProUGUI WelcomeText => welcomeText;
        public TextMeshProUGUI PrivacyPolicyText => privacyPolicyText;
        public TextMeshProUGUI ExplanationText => explanationText;

        /// <summary>
        /// Destroy(gameObject) resolves to Unity's inherited static Object.Destroy, not to this
        /// parameterless method, because of the argument. It removes the whole screen object.
        /// </summary>
        public void Destroy()
        {
            Destroy(gameObject);
        }
    }
}
