/*
 * Teleports the player between TVs: after the base entry handling, it waits m_teleportDelay
 * seconds and then fires an item exit at the paired TV's view exit position.
 */
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Base;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Content.Scripts.Game.Items.ItemsRealisation.TeleportTV
{
    public class TVController : BaseItemController
    {
        [SerializeField] private TVController m_targetTV;
        [SerializeField] private float m_teleportDelay;

        public override void OnPlayerEnter(PlayerController player)
        {
            base.OnPlayerEnter(player);
            // m_targetTV is read only when the delay ends, so it must be assigned by then.
            DOVirtual.DelayedCall(m_teleportDelay, () => FireItemExit(m_targetTV.ItemView.ExitPos));
        }
    }
}
