/*
 * Hands a field-of-view component the player to follow, clears it on Deinitialize, and recolours
 * the cone by swapping its renderer's material.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raldetra.Content.Utils
{
    public partial class FieldOfViewController : MonoBehaviour
    {
        /// <summary>
        /// Calls the selection method anew on every read.
        /// </summary>
        public List<Transform> VisibleTargets => SelectTargetsOfSameColor();
        [SerializeField]
        private FieldOfView m_fieldOfView;
        [SerializeField]
        private MeshRenderer m_fovRenderer;

        public void ChangeColor(Material mat)
        {
            m_fovRenderer.material = mat;
        }

        public void Initialize(Transform player)
        {
            m_fieldOfView.player = player;
        }

        public void Deinitialize()
        {
            m_fieldOfView.player = null;
        }
    }
}
