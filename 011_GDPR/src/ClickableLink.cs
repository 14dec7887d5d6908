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
          
        }
    }
}
