using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace GDPR
{
    [RequireComponent(typeof(Toggle))]
    public class CustomToggle : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField] private RectTransform rectTransform;
        [SerializeField] private Image checkMark;
        [SerializeField] private Image background;
        [SerializeField] private Sprite enabledSprite;
        [SerializeField] private Sprite disabledSprite;
        private float targetPosition;
        private Vector2 enabledPosition;
        private Vector2 disabledPosition;
        private bool isOn = true;

        public bool IsOn
        {
            get => isOn;
            set {}
        }
        
        public Toggle.ToggleEvent onValueChanged;

        private void Start()
        {

        }

        private void OnEnable()
        {

        }

        private void SetValue(bool value)
        {
           
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            
        }
    }
}
