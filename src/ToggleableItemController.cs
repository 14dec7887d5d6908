/*
 * Base for button-driven items: it holds the style type and offers no-op hooks to override.
 */
using UnityEngine;

public class ToggleableItemController:MonoBehaviour
{
	[SerializeField]
	private ButtonType m_buttonType;

	public ButtonType ButtonType => m_buttonType;
	
	public virtual void AssignItemToButton(bool isDisabled)
	{
	}
	
	public virtual void Toggle(bool value)
	{
	}
}
