/*
 * Opens the privacy settings through the GdprRoot singleton when the assigned button is clicked,
 * listening only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GDPRSettingsButton : MonoBehaviour
{
    [SerializeField]
    private Button m_gdprButton;

    private void OnEnable() => m_gdprButton.onClick.AddListener(OnOpenGdpr);

    /// <summary>
    /// Removing on disable keeps repeated enable cycles from stacking duplicate listeners.
    /// </summary>
    private void OnDisable() => m_gdprButton.onClick.RemoveListener(OnOpenGdpr);

    public void OnOpenGdpr() => GDPR.GdprRoot.Instance.ShowPrivacySettings();
}
