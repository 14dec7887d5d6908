/*
 * Plays the "Click" sound through the injected audio manager every time the assigned button is
 * clicked.
 */
using Modules.Core.Modules.Scripts.Audio;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class ButtonClick : MonoBehaviour
{
    [SerializeField]
    private Button m_button;

    [Inject]
    private IAudioManager m_audioManager;

    private void Awake()
    {
        // The listener is added in Awake and never removed, and m_button must be assigned or this
        // line throws.
        m_button.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        m_audioManager.PlaySound("Click",1);
    }
}
