using Content.Scripts.Sound;
using Raldetra.Content.Utils;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Content.Scripts.Game.Managers;
using Content.Scripts.Game.Items.Core;
using Content.Scripts.Signals;
using UnityEngine;
using Zenject;
using DG.Tweening;
using Raldetra.Content.Player;
using Content.Scripts.BaseCharacters.Player;
using UnityEngine.Serialization;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Cannon
{
    public class CannonController : MovableObjectController
    {
        [SerializeField]
        FieldOfViewController fieldOfViewController;

        public override void Update()
        {
            base.Update();
            if (fieldOfViewController.CurrentTarget != null && isReadyToFly)
            {
                if (SoundBlock.instance.GetComponent<AudioSource>().isPlaying == false && melody_Timer == true)
                {
                    SoundBlock.instance.PlayRandomSound(SoundBlock.instance.robotic);
                    melody_Timer = false;
                    StartCoroutine(nameof(RoboticMelodyPlayback));
                }
                fieldOfViewController.CurrentTarget.GetComponent<BaseCharacterController>().TriggerFallDown();
                isReadyToFly = false;
                fieldOfViewController.DestroyCurrentTarget(0.7f);
                Invoke(nameof(ResetReady),0.7f);
                animationController.SwitchableAnimationController.PauseCurrentAnimation();
            }
            else
            {
                if (SoundBlock.instance.GetComponent<AudioSource>().isPlaying == false)
                {
                    SoundBlock.instance.GetComponent<AudioSource>().Pause();
                }
            }
        }

        public override void BaseBreakLogic()
        {
            base.BaseBreakLogic();
        }

        public override void OnPlayerEnter(PlayerController player)
        {
            base.OnPlayerEnter(player);
        }

        protected override void OnPlayerExit(PlayerController player)
        {
            base.OnPlayerExit(player);
        }
    }
}
