/*
 * Shows, hides, flashes and shakes a character's visual object. Awake records the material in slot
 * materialIndex of the character renderer. ChangeMaterialOnTime then puts a given material in that
 * slot for resetTime seconds and afterwards puts the recorded one back. ShakeView punches the
 * visual object's position through DOTween.
 */
using System.Collections;
using System.Collections.Generic;
using Content.Scripts.Outlines;
using DG.Tweening;
using UnityEngine;

namespace Content.Scripts.BaseCharacters
{
    public class CharacterView : MonoBehaviour
    {
        [SerializeField] private GameObject characterObject;
        [SerializeField] private Renderer m_characterRenderer;
        [SerializeField] private int materialIndex;
        [SerializeField] private List<Renderer> m_outlineRenderers;
        private OutlineConfigurator m_outlineConfigurator;
        private Material m_startMaterial;

        protected void Awake()
        {
            // Recorded once at Awake, so every later flash restores this same material.
            m_startMaterial = m_characterRenderer.materials[materialIndex];
        }

        public virtual void DisableView()
        {
            characterObject.SetActive(false);
        }

        public virtual void EnableView()
        {
            characterObject.SetActive(true);
        }

        public virtual void ChangeMaterialOnTime(Material mat, float resetTime, int loopCount)
        {
            StartCoroutine(ChangeMaterialCoroutine(mat, resetTime,  loopCount));
        }

        private IEnumerator ChangeMaterialCoroutine(Material mat, float resetTime, int loopCount)
        {
            // Renderer.materials hands back an array, so the slot is changed in that array and the
            // array is assigned back to apply it.
            var materials = m_characterRenderer.materials;
            materials[materialIndex] = mat;
            m_characterRenderer.materials = materials;
            yield return new WaitForSeconds(resetTime);
            // The same array is reused, so any other slot changes made during the wait are
            // overwritten by its older contents.
            materials[materialIndex] = m_startMaterial;
            m_characterRenderer.materials = materials;
            foreach (var renderer in m_outlineRenderers)
            {
                renderer.sharedMaterials[materialIndex] = renderer.sharedMaterials[0];

            }
        }

        public void ShakeView(float duration, Vector3 strength)
        {
            Transform visualContainer = characterObject.transform;
            // DOPunchPosition shakes the local position by strength and springs back to the start
            // over duration seconds.
            visualContainer.DOPunchPosition(strength, duration);
        }
    }
}
