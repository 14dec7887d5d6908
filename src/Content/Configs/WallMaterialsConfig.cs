/*
 * Editor-created asset that pairs each wall colour value with the material that draws it. Callers
 * get the list as is, with no lookup and no check for repeated or missing colours.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Content.Configs
{
    [CreateAssetMenu(fileName = "WallMaterialsConfig", menuName = "Configs/WallMaterialsConfig", order = 0)]
    public class WallMaterialsConfig : ScriptableObject
    {
        [SerializeField]
        private List<WallColorData> m_colorDatas;
        public List<WallColorData> WallColorDatas => m_colorDatas;

        [System.Serializable]
        public class WallColorData
        {
            public WallColorEnum WallColorEnumType;
            public Material WallMaterial;
        }

        public enum WallColorEnum
        {
            Red,
            Blue,
            Green,
            Grey,
            Bonus
        }
    }
}
