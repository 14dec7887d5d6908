/*
 * Creatable config asset holding the player's starting health, with the field tagged for the
 * remote int key PlayerHealth.
 */
using Raldetra.Core.RemoteConfigs;
using UnityEngine;

namespace Content.Configs
{
    [CreateAssetMenu(fileName = "PlayerHealthConfig", menuName = "Configs/Player/PlayerHealthConfig")]
    public class PlayerHealthConfig : RemoteConfig
    {
        [RemoteIntField("PlayerHealth", false)]
        public int StartHealthCount;
    }
}
