using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.Interfaces;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.BaseFallingItem
{
    public class FallingObjectController : BaseItemController, IBreakable, IInvisible
    {
        [SerializeField] private float m_fallAngle;

        private HidingSpriteView m_hidingSpriteView;
        private Quaternion startRotation;

        public override void Awake()
        {
            base.Awake();
        }

        public override void OnPlayerEnter(PlayerController player)
        {
            zone.SetActive(false);
        }

        private protected virtual void Update()
        {
        }

        private protected virtual bool IsFalling()
        {
            return false;
        }

        public void Break()
        {
        }

        public void MakePlayerInvisible()
        {

        }
    }
}
