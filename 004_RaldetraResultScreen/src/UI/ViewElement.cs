using UnityEngine;

namespace Raldetra.ResultScreen.UI
{
    public class ViewElement : MonoBehaviour
    {
        [SerializeField] private GameObject[] m_activeGameobjects;
        [SerializeField] private GameObject[] m_inactiveGameobjects;

        public bool IsActive { get; set; }
    }
}
