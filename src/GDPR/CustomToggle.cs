/*
 * Gives a Unity Toggle a custom look. A click, or a change to the Toggle's value, goes through
 * SetValue. SetValue stores the state, updates the Toggle without notifying it, swaps the
 * background sprite, moves the checkmark and raises onValueChanged.
 */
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
            set => SetValue(value);
        }
        
        public Toggle.ToggleEvent onValueChanged;

        private void Start()
        {
            // The checkmark sits a quarter of the width to either side of centre: a width of 80
            // gives x = 20 when on and -20 when off.
            enabledPosition = new Vector2(rectTransform.sizeDelta.x / 4f, 0f);
            disabledPosition = -enabledPosition;
            GetComponent<Toggle>().onValueChanged.AddListener(SetValue);
        }

        private void OnEnable()
        {
            GetComponent<Toggle>().SetIsOnWithoutNotify(isOn);
        }

        private void SetValue(bool value)
        {
            isOn = value;
            // Updating without notify keeps the Toggle's own listener from calling SetValue again.
            GetComponent<Toggle>().SetIsOnWithoutNotify(value);
            background.sprite = value ? enabledSprite : disabledSprite;
            checkMark.transform.localPosition = value ? enabledPosition : disabledPosition;
            onValueChanged.Invoke(value);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            SetValue(!isOn);
        }
    }
}
