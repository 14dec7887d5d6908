/*
 * Debug panel that reads four numbers from input fields and applies them to every
 * SeekingController in the scene.
 */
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
            // float.Parse uses the current culture and throws on unreadable text, so one bad field
            // stops every enemy from being updated; with no enemies nothing is parsed.
            foreach (var seeking in FindObjectsOfType<SeekingController>())
                seeking.SetupDifficultyDebug(float.Parse(detectTimerField.text), float.Parse(reloadTimerField.text),
                    float.Parse(closeDistanceField.text), float.Parse(closeDistanceTimerField.text));
        }

        private void OnDestroy()
        {
        }
    }
}
