using Content.Scripts.BaseCharacters;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Content.Scripts.Sound;
using Raldetra.Content.Character;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Samurai
{
    public class SamuraiItemController : MovableObjectController
    {
        [SerializeField]
        AnimationController m_animationController;
        public override void Update()
        {
            base.Update();
            if (animationController.Animations.CurrentAnimation.ToString().Contains("Run"))
            {
                if (SoundBlock.instance.GetComponent<AudioSource>().isPlaying == true)
                {
                    SoundBlock.instance.PLayCharacterSound(SoundBlock.instance.footsteps);
                }
            }
            else
            {
                SoundBlock.instance.GetComponent<AudioSource>().Pause();      
            }
        }

        public override void OnPlayerEnter(PlayerController player)
        {
            base.OnPlayerEnter(player);
            
            m_animationController.SwitchableAnimationController.OnSwitchEnds += delegate(string animName)
            {
                if (animName == nameof(CharacterAnimations.JUMP))
                {
                    _currentSpeed = 0;
                }
                else
                {
                    _currentSpeed = moveSpeed;
                }
            };
        }
    }
}
