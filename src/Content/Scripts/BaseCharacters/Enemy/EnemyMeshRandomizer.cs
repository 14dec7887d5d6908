/*
 * Gives each enemy one random skinned mesh from the list when it wakes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Content.Scripts.BaseCharacters.Enemy
{
    public class EnemyMeshRandomizer : MonoBehaviour
    {
        [SerializeField] private List<Mesh> m_meshes;
        [SerializeField] private SkinnedMeshRenderer m_renderer;

        private void Awake()
        {
            // Integer Range excludes the max, so the index runs 0..Count-1; an empty list throws
            // here.
            m_renderer.sharedMesh = m_meshes[UnityEngine.Random.Range(0, m_meshes.Count)];
        }
    }
}
