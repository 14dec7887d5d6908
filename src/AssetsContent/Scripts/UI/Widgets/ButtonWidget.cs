/*
 * A button of the meta panels: a tap raises its one click event (OnClick); it can be shown, hidden
 * and given a text.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace AssetsContent.Scripts.UI.Widgets
{
    public class ButtonWidget : MonoBehaviour, IPointerClickHandler
    {
        public UnityEvent OnClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData) => OnClick.Invoke();

        public void Show() => gameObject.SetActive(true);

        public void Hide(bool immediate = false) => gameObject.SetActive(false);

        public virtual void SetText(string text)
        {
        }
    }
}
