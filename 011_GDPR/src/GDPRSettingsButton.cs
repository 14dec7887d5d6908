using UnityEngine;
using UnityEngine.UI;

public class GDPRSettingsButton : MonoBehaviour
{
    [SerializeField]
    private Button m_gdprButton;

    private void OnEnable() { }

    private void OnDisable() { }

    public void OnOpenGdrp() { }
}
