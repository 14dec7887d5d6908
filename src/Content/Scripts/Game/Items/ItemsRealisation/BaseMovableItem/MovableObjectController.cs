/*
 * Movable item controller that, when broken, deactivates its view if that view is a
 * MovableObjectView. On player entry it passes the player the index of the "Player" layer before
 * the base entry handling runs.
 */
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.Interfaces;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem
{
    public class MovableObjectController : BaseItemController, IBreakable
    {
        private string m_playerLayer = "Player";
        private int m_playerLayerIndex;

        public override void Awake()
        {
            base.Awake();
            // Resolved once, after base setup. NameToLayer yields -1 if no layer has that name.
            m_playerLayerIndex = LayerMask.NameToLayer(m_playerLayer);
        }

        public void Break()
        {
            if (m_view is MovableObjectView mobView)
                mobView.Deactivate();
        }

        public override void OnPlayerEnter(PlayerController player)
        {
            player.SetCollisionMask(m_playerLayerIndex);
            base.OnPlayerEnter(player);
        }
    }
}
