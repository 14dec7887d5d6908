/*
 * Turns a skin model around its local Y axis while a pointer drags over this UI element.
 */
using UnityEngine.EventSystems;
using UnityEngine;

namespace AssetsContent.Scripts.UI
{
    public class SkinInputRotator : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        [SerializeField] private Transform m_skinTransform;
        [SerializeField] private float m_fullScreenRot;
        private Vector2 m_startPos;
        private Quaternion m_startRot;
        /// <summary>
        /// Only the pointer that pressed last drives the rotation, so a second finger cannot take
        /// over the drag.
        /// </summary>
        private int m_touchId;

        public void OnPointerDown(PointerEventData eventData)
        {
            m_startPos = eventData.position;
            m_startRot = m_skinTransform.localRotation;
            m_touchId = eventData.pointerId;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (eventData.pointerId == m_touchId)
            {
                var delta = eventData.position - m_startPos;
                var euler = m_startRot.eulerAngles;
                // The angle is measured from the press position and press rotation, so it does not
                // drift; a drag of half the screen width with m_fullScreenRot 1 turns the model
                // 180°.
                euler.y += delta.x / Screen.width * 360 * m_fullScreenRot;
                m_skinTransform.localRotation = Quaternion.Euler(euler);
            }
        }
    }
}
