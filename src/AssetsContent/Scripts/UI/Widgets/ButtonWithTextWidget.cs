/*
 * Sends the button's SetText to a TextMeshPro label assigned in the inspector.
 */
using TMPro;
using UnityEngine;

namespace AssetsContent.Scripts.UI.Widgets
{
    public class ButtonWithTextWidget : ButtonWidget
    {
        [SerializeField] private TextMeshProUGUI targetText;

        public override void SetText(string text)
        {
            targetText.text = text;
        }
    }
}
