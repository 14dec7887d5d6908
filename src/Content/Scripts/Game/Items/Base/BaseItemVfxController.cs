/*
 * Spawns the particle effect listed for a requested type at this object's position; a type with no
 * entry in the list is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Content.Scripts.Game.Items.Base
{
    public class BaseItemVfxController : MonoBehaviour
    {
        [SerializeField]
        private List<ItemVfxData> vfxDatas;

        private ParticleSystemFactory m_particleSystemFactory;

        private void Start()
        {
            this.m_particleSystemFactory = new ParticleSystemFactory();
        }

        public void PlayVfx(ItemVfxType type)
        {
            // Find returns the first match, so with duplicate types only the earliest entry plays.
            var foundVfxData = this.vfxDatas.Find(x => x.Type == type);
            if (foundVfxData == null)
            {
                return;
            }
            this.m_particleSystemFactory.InstantiateParticles(foundVfxData.vfx, this.transform.position);
        }
    }
}
