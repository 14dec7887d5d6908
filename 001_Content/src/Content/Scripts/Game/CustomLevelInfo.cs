using Raldetra.GameCore.Gameplay;
using UnityEngine;

namespace Content.Scripts.Game
{
    public class CustomLevelInfo : LevelInfo
    {
        [SerializeField] private bool m_isBonusLevel;

        public bool IsBonusLevel
        {
            get => m_isBonusLevel;
        }
    }
}
