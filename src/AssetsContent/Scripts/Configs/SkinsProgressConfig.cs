/*
 * The order of the reward skins: each entry is a skin and the won levels it takes to fill.
 */
using System;
using AssetsContent.Scripts.Game.Skins;
using UnityEngine;

namespace AssetsContent.Scripts.Configs
{
    [CreateAssetMenu(fileName = "SkinsProgressConfig", menuName = "Configs/SkinsProgressConfig")]
    public class SkinsProgressConfig : ScriptableObject
    {
        [SerializeField] private ESkinType m_skinType = ESkinType.PlayerSkin;
        [SerializeField] private SkinProgressConfigStruct[] m_progress;

        public SkinProgressConfigStruct[] Progress => m_progress;

        public Entry GetConfigByProgressId(string id)
        {
            var index = Array.FindIndex(m_progress, p => p.Id == id);
            return index < 0 ? null : new Entry { Id = id, SkinType = m_skinType, ValueToComplete = m_progress[index].CountForFull };
        }

        public class Entry
        {
            public string Id;
            public ESkinType SkinType;
            public int ValueToComplete;
        }
    }
}
