/*
 * Handles a coin pickup. When a player enters the trigger, a coin income signal fires at once and
 * the coin tweens over 0.2 seconds to the effect's position. When the tween ends it plays the
 * collect sound, hides the view, stops the particles and disables the collider. It destroys the
 * object 4 seconds later.
 */
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Signals;
using DG.Tweening;
using Modules.Core.Modules.Scripts.Audio;
using Modules.Core.Modules.Scripts.DelayedAction;
using UnityEngine;
using Zenject;

namespace Content.Scripts.Game.Items.ItemsRealisation.PickableItems
{
    public class LevelCoinItem : MonoBehaviour
    {
        [SerializeField] private GameObject m_view;
        [SerializeField] private Collider m_collider;
        [SerializeField] private ParticleSystem m_coinVfx;

        private ParticleSystemFactory m_particleSystemFactory;
        
        [Inject] private SignalBus m_signalBus;
        [Inject] public IAudioManager m_audioManager;

        private void Start()
        {
        }

        private void OnTriggerEnter(Collider other)
        {
            // Any collider without a PlayerController is ignored.
            if (!other.TryGetComponent(out PlayerController _))
                return;

            // The income signal fires before the tween; the rest of the pickup waits for it to
            // finish.
            m_signalBus.Fire(new PlayerGetIncome { IncomeType = IncomeType.Coin });
            transform.DOMove(m_coinVfx.transform.position, 0.2f).OnComplete(() =>
            {
                m_audioManager.PlaySound("CoinCollect");
                m_view.SetActive(false);
                m_coinVfx.Stop();

                m_collider.enabled = false;
                
                // The hidden object stays alive 4 seconds before it is destroyed.
                this.StartDelayedAction(4f, () =>
                {
                    Destroy(gameObject);
                });
            });
        }

        
    }
}
