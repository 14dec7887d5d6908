/*
 * Skin categories, with Unknown first so it is the default zero value.
 */
using UnityEngine.Serialization;

namespace AssetsContent.Scripts.Game.Skins
{
    public enum ESkinType
    {
        Unknown,
        PlayerSkin
    }
}
