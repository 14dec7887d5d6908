/*
 * A view element whose IsActive setter stores the flag and switches two serialized GameObject
 * lists in opposite directions: the active list follows the value and the inactive list follows
 * its negation.
 */
using UnityEngine;

namespace Raldetra.ResultScreen.UI
{
    public class ViewElement : MonoBehaviour
    {
        [SerializeField] private GameObject[] m_activeGameobjects;
        [SerializeField] private GameObject[] m_inactiveGameobjects;

        public bool IsActive
        {
            get => m_isActive;
            set
            {
                m_isActive = value;
                foreach (var activeGameobject in m_activeGameobjects)
                    activeGameobject.SetActive(value);
                foreach (var inactiveGameobject in m_inactiveGameobjects)
                    inactiveGameobject.SetActive(!value);
            }
        }

        private bool m_isActive;
    }
}
