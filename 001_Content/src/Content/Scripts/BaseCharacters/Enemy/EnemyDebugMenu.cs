using Databases;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

using Modules.Core.Modules.Scripts.Audio;
using Zenject;

namespace Content.Scripts.BaseCharacters.Enemy
{
    public class EnemyDebugMenu : MonoBehaviour
    {
        public InputField detectTimerField;
        public InputField reloadTimerField;
        public InputField closeDistanceField;
        public InputField closeDistanceTimerField;

        public void ApplySettings()
        {
            
        }

        private void OnDestroy()
        {
        }
    }
}
