/*
 * Serializable style settings: a ButtonType plus front and back colors for enabled and disabled
 * states, and one sprite per state.
 */
using UnityEngine;

public enum ButtonType { Laser, Bars }

[System.Serializable]
public class ButtonStyle 
{
    [Header("Type")]
    public ButtonType styleType;

    [Header("Texts")]
    public Color32 disabledFrontColor;
    public Color32 disabledBackColor;

    [Header("Icons")]
    public Color32 enabledFrontColor;
    public Color32 enabledBackColor;
    [Header("Sprites")]
    public Sprite enabledSprite;
    public Sprite disabledSprite;
}
