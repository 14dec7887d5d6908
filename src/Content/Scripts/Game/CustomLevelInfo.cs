/*
 * Extends the base level info with an inspector-set bonus-level flag and overall amount, both
 * exposed read-only.
 */
using Raldetra.GameCore.Gameplay;
using UnityEngine;

namespace Content.Scripts.Game
{
    public class CustomLevelInfo : LevelInfo
    {
        [SerializeField] private bool m_isBonusLevel;
        [SerializeField] private int m_overallAmount;

        public bool IsBonusLevel
        {
            get => m_isBonusLevel;
        }

        public int OverallAmount => m_overallAmount;
    }
}
