/*
 * When the killer component reports an enemy, the wheel runs its break logic and then respawns its
 * view.
 */
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Content.Scripts.Signals;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Wheel
{
    public class WheelController : MovableObjectController
    {
        [SerializeField]
        KillerComponent m_killerComponent;

        public override void Awake()
        {
            base.Awake();
            m_killerComponent.OnEnemyDetect += DestroyWheel;
        }

        public override void Update()
        {
            base.Update();
        }

        void DestroyWheel()
        {
            // Break logic runs before the respawn, so the view is rebuilt after the break has been
            // processed.
            BaseBreakLogic();
            RespawnView();
        }
    }
}
