/*
 * Turns a trigger pad into a switch for a list of items: a player-tagged collider entering it
 * flips each item's flag, calls that item's Toggle, sinks the button with a tween, plays a click,
 * swaps the colours and invokes onToggle. Awake takes the colours and sprites from the style that
 * matches the first item's type. A disabled button ignores players entirely.
 */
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
		// The first item's type picks the style for the whole button, so the list must hold at
		// least one item.
		SetButtonStyle(m_toggleableItemList[0].toggleableItem.ButtonType);

		foreach (var item in m_toggleableItemList)
			item.toggleableItem.AssignItemToButton(!m_isEnabled);

		SetButtonColors(m_isEnabled);
		SetButtonSprite();
	}
	
	// Out of toggle mode the button is pressed once and stays down; in toggle mode it toggles the
	// items on each step and back when the player steps off.
	private void OnTriggerEnter(Collider other)
	{
		// Tags are matched by substring, so any tag containing "Player" counts. Out of toggle
		// mode, any entry after the first is ignored once m_playedOnce is set.
		if (!other.tag.Contains("Player") || !m_isEnabled || (m_playedOnce && !m_toggleMode))
			return;

		ToggleButton();
		PlayButtonAnimation(m_pushedOffset);
		TryFireAnalytics();
	}
	
	private void OnTriggerExit(Collider other)
	{
		if (!other.tag.Contains("Player") || !m_isEnabled || !m_toggleMode)
			return;

		ToggleButton();
		PlayButtonAnimation(m_unpushedOffset);
	}
	
	private void TryFireAnalytics()
	{
		// The flag lives on the instance, so each button reports at most one press however often
		// it is toggled.
		if (m_analyticsFired)
			return;

		m_analyticsFired = true;
		m_signalBus.Fire(new AnalyticSignals.UI.ButtonPressed());
	}

	private void SetButtonStyle(ButtonType type)
	{
		m_currentButtonStyle = m_stylesList.Find(style => style.styleType == type);
		m_enabledFrontColor = m_currentButtonStyle.enabledFrontColor;
		m_enabledBackColor = m_currentButtonStyle.enabledBackColor;
		m_disabledFrontColor = m_currentButtonStyle.disabledFrontColor;
		m_disabledBackColor = m_currentButtonStyle.disabledBackColor;
		m_enabledSprite = m_currentButtonStyle.enabledSprite;
		m_disabledSprite = m_currentButtonStyle.disabledSprite;
	}
	
	// The button mesh shows the front colour on its first material and the back colour on its second.
	private void SetButtonColors(bool isButtonEnabled)
	{
		var materials = m_buttonRenderer.materials;
		materials[0].color = isButtonEnabled ? m_enabledFrontColor : m_disabledFrontColor;
		if (materials.Length > 1)
			materials[1].color = isButtonEnabled ? m_enabledBackColor : m_disabledBackColor;
	}
	
	private void ToggleButton()
	{
		foreach (var item in m_toggleableItemList)
		{
			item.isEnabled = !item.isEnabled;
			item.toggleableItem.Toggle(item.isEnabled);
		}

		// This is set before SetButtonSprite runs below, so the first press already switches to
		// the disabled sprite.
		m_playedOnce = true;
		m_audioManager.PlaySound("click");
		SwapColors();
		SetButtonSprite();
		onToggle?.Invoke();
	}
	
	private void PlayButtonAnimation(float offset)
	{
		m_button.DOLocalMoveY(offset, m_pushDuration);
	}
	
	// A pressed button shows its colours the other way round.
	private void SwapColors()
	{
		(m_enabledFrontColor, m_disabledFrontColor) = (m_disabledFrontColor, m_enabledFrontColor);
		(m_enabledBackColor, m_disabledBackColor) = (m_disabledBackColor, m_enabledBackColor);
		// Nothing in this class changes m_isEnabled, so the swapped fields alone decide what
		// shows: each toggle alternates between the two colour sets.
		SetButtonColors(m_isEnabled);
	}
	
	private void SetButtonSprite()
	{
		// The enabled sprite shows only on an enabled button that has not been pressed; after the
		// first press the disabled sprite stays, even in toggle mode.
		m_buttonSprite.sprite = m_isEnabled && !m_playedOnce ? m_enabledSprite : m_disabledSprite;
	}
}
