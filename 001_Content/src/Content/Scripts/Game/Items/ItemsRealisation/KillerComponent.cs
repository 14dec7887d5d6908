using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Content.Scripts.Game.Items.ItemsRealisation
{
    public class KillerComponent : MonoBehaviour
    {
        [SerializeField] private bool m_needHaptic;

        public bool NeedHaptic => m_needHaptic;
        
        public event Action OnEnemyDetect = () => { };
        
        public void FireEvent()
        {
            OnEnemyDetect?.Invoke();
        }
    }
}
