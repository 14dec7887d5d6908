/*
 * Movable-object controller for the ball: when its killer component reports an enemy, the ball
 * runs the shared break logic and then respawns its view.
 */
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Ball
{
    public class BallController : MovableObjectController
    {
        [SerializeField] private KillerComponent m_killerComponent;

        public override void Awake()
        {
            base.Awake();
            // The handler is attached after the base setup has run.
            m_killerComponent.OnEnemyDetect += DestroyBall;
        }

        public override void Update()
        {
            base.Update();
        }

        private void DestroyBall()
        {
            BaseBreakLogic();
            RespawnView();
        }
    }
}
