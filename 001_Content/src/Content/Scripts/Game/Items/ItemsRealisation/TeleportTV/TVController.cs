using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Stage;
using UnityEngine;
using Zenject;

namespace Content.Scripts.Game.Items.ItemsRealisation.TeleportTV
{
    public class TVController : BaseItemController
    {
        public override void OnPlayerEnter(PlayerController player)
        {
        }
    }
}
