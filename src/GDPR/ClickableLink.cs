/*
 * When clicked, finds which TextMeshPro link tag is under the pointer and opens that link's ID as
 * a URL.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

namespace GDPR
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class ClickableLink : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField] private TextMeshProUGUI textMeshPro;

        public void OnPointerClick(PointerEventData eventData)
        {
            int linkIndex = TMP_TextUtilities.FindIntersectingLink(textMeshPro, eventData.position, eventData.pressEventCamera);
            // FindIntersectingLink returns -1 when the click misses every link.
            if (linkIndex != -1)
                Application.OpenURL(textMeshPro.textInfo.linkInfo[linkIndex].GetLinkID());
        }
    }
}
