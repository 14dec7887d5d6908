/*
 * Base asset for rewards: each reward has a string Id, which is also its text form, and a subclass
 * supplies the reward item.
 */
using System;
using System.Collections.Generic;
using Modules.Core.Modules.Scripts.Model.Item;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.Rewards.Configs
{
    [CreateAssetMenu(fileName = "RewardConfig", menuName = "Configs/RewardConfig")]
    public abstract class RewardConfig : ScriptableObject
    {
        [SerializeField]
        public string Id;

        public abstract IItem GetRewardItem();
        
        public override string ToString()
        {
            return Id;
        }
        
        [ContextMenu("Set Id from name")]
        private void SetIdFromName()
        {
            Id = this.name;
        }
        
        /// <summary>
        /// Unity calls this in the editor when the asset loads or changes; only an empty Id gets a
        /// fresh GUID, so an Id that is already set is kept.
        /// </summary>
        private void OnValidate()
        {
            if (string.IsNullOrEmpty(Id))
            {
                Id = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// By default a reward adds no analytics parameters; a subclass may override this to supply
        /// some.
        /// </summary>
        public virtual Dictionary<string, object> GetAnalyticsParams()
        {
            return null;
        }
    }
}
