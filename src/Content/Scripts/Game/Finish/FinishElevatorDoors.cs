/*
 * Swings each listed door a quarter turn about its local Y axis, tweened by DOTween over the set
 * duration, whenever any collider enters this object's trigger.
 */
using System.Collections.Generic;
using DG.Tweening;
using Modules.Core.Modules.Scripts.Audio;
using Zenject;
using UnityEngine;

namespace Content.Scripts.Game.Finish
{
    public class FinishElevatorDoors : MonoBehaviour
    {
        [SerializeField]
        private List<Transform> m_doors;
        [SerializeField]
        private float m_openDuration;

        [Inject]
        private IAudioManager m_audioManager;

        private void OnTriggerEnter(Collider other)
        {
            foreach (var door in m_doors)
            {
                var angles = door.localEulerAngles;
                // The target builds on the current angles, so each later entry adds another 90
                // degrees.
                door.DOLocalRotate(new Vector3(angles.x, angles.y + 90, angles.z),
                    m_openDuration);
            }
        }
    }
}
