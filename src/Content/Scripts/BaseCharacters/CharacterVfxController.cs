/*
 * Switches, spawns and clears particle effects on a character, chosen by the VfxType tag of
 * entries in a serialized VfxData list. PlayVfx and StopVfx turn on or off the effect object of
 * every entry with a given type, and ClearVfx destroys the children under those objects.
 * PlayPlayerFlyAnimation is a coroutine that waits, spawns the PlayerFlow effect as a child, then
 * enables a particle force field at a given centre and gravity for a limited time. StopCoroutines
 * halts it and any other coroutine on this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Content.Scripts.BaseCharacters
{
    public class CharacterVfxController : MonoBehaviour
    {
        [SerializeField] private List<VfxData> vfxDatas;
        [SerializeField] private ParticleSystemForceField m_itemForceField;
        private bool m_isNeedFixVfx;
        private Vector3 m_fixedPos;
        private ParticleSystemFactory m_particleSystemFactory;

        private void Start()
        {
        }

        public IEnumerator PlayPlayerFlyAnimation(Vector3 forceFieldCenter, float activationDelay, float flowDuration, float gravityForce)
        {
            yield return new WaitForSeconds(activationDelay);
            PlayFlowAnimation();
            m_itemForceField.transform.position = forceFieldCenter;
            // After the world placement, local x and y are kept and local z is zeroed, so the
            // field lies in its parent's local z = 0 plane.
            m_itemForceField.transform.localPosition = new Vector3(m_itemForceField.transform.localPosition.x, m_itemForceField.transform.localPosition.y,0);
            m_itemForceField.gravity = gravityForce;
            m_itemForceField.gameObject.SetActive(true);
            // The field stays on for flowDuration plus 0.14 s; with flowDuration 1 it is disabled
            // after 1.14 s.
            yield return new WaitForSeconds(flowDuration + 0.14f);
            m_itemForceField.gameObject.SetActive(false);
        }

        private void PlayFlowAnimation()
        {
            var flowParticle = vfxDatas.Find(x => x.Type == VfxType.PlayerFlow);
            // The copy is placed at the world origin and parented to this object, so it moves with
            // the character afterwards.
            Instantiate(flowParticle.vfx,
                Vector3.zero, Quaternion.identity, transform);
        }

        private void Update()
        {
            // While the flag is set, the character is pinned to m_fixedPos each frame.
            if(m_isNeedFixVfx)
                transform.position = m_fixedPos;
        }

        public void PlayVfx(VfxType type)
        {
            foreach (var vfx in vfxDatas.FindAll(x => x.Type == type))
            {
                vfx.vfx.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Stopping mid-animation leaves the force field in whatever active state it had at that
        /// moment.
        /// </summary>
        public void StopCoroutines()
        {
            StopAllCoroutines();
        }

        public void ClearVfx(VfxType type)
        {
            foreach (var vfx in vfxDatas.FindAll(x => x.Type == type))
            {
                var vfxTransform = vfx.vfx.transform;
                // Children are removed from last to first, while the effect object itself is kept.
                for (int i = vfxTransform.childCount-1; i >=0 ; i--)
                {
                    Destroy(vfxTransform.GetChild(i).gameObject);
                }
            }
        }

        public void StopVfx(VfxType type)
        {
            foreach (var vfx in vfxDatas.FindAll(x => x.Type == type))
            {
                vfx.vfx.gameObject.SetActive(false);
            }
        }
    }
}
