using UnityEngine;
using UnityEngine.UI;

public class GDPRSettingsButton : MonoBehaviour
{
    [SerializeField]
    private Button m_gdprButton;

    private void OnEnable() => m_gdprButton.onClick.AddListener(OnOpenGdrp);

    private void OnDisable() => m_gdprButton.onClick.RemoveListener(OnOpenGdrp);

    public void OnOpenGdrp() => GDPR.GdprRoot.Instance.ShowPrivacySettings();
}
