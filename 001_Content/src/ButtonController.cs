using System.Collections.Generic;
using DG.Tweening;
using Modules.Core.Modules.Scripts.Audio;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

public class ButtonController:MonoBehaviour
{
	[SerializeField]
	private List<ItemToToggle> m_toggleableItemList;
	[SerializeField]
	private bool m_isEnabled;
	[SerializeField]
	private bool m_toggleMode;
	[SerializeField,Header("References")]
	private Transform m_button;
	[SerializeField]
	private MeshRenderer m_buttonRenderer;
	[SerializeField]
	private SpriteRenderer m_buttonSprite;
	[SerializeField,Header("Button animation")]
	private float m_unpushedOffset;
	[SerializeField]
	private float m_pushedOffset;
	[SerializeField]
	private float m_pushDuration;
	[SerializeField]
	private UnityEvent onToggle;
	[SerializeField,Header("Styles and colors")]
	private List<ButtonStyle> m_stylesList;
	private ButtonStyle m_currentButtonStyle;
	private Color32 m_enabledFrontColor;
	private Color32 m_enabledBackColor;
	private Color32 m_disabledFrontColor;
	private Color32 m_disabledBackColor;
	private Sprite m_enabledSprite;
	private Sprite m_disabledSprite;
	private bool m_playedOnce;
	private bool m_analyticsFired;
	[Inject]
	private SignalBus m_signalBus;
	[Inject]
	private IAudioManager m_audioManager;
	
	private void Awake()
	{
	}
	
	private void OnTriggerEnter(Collider other)
	{
	}
	
	private void OnTriggerExit(Collider other)
	{
	}
	
	private void TryFireAnalytics()
	{
	}

	private void SetButtonStyle(ButtonType type)
	{
	}
	
	private void SetButtonColors(bool isButtonEnabled)
	{
	}
	
	private void ToggleButton()
	{
	}
	
	private void PlayButtonAnimation(float offset)
	{
	}
	
	private void SwapColors()
	{
	}
	
	private void SetButtonSprite()
	{
	}
}
