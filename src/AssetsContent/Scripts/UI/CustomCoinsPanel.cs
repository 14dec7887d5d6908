/*
 * Shows the player's coin total and animates coin rewards flying into it. Initialize registers two
 * signal handlers that drive the flights. OnCoinsAwait flies pooled coins to the content rect and
 * adds to the panel data as the last lands. OnCustomCoinsAwait fires a FlyMoneyEffectSignal per
 * coin; when a coin lands it updates CustomCoinsModel, moves anything past maxStorageSize into
 * bankCoins, and completes the awaiter for the panel that provided it. The label also holds state:
 * ShowedCoins reads its number back from the text, and OnCoinsChanged stops rewriting it while an
 * OnCoinsAwait flight is on its way.
 */
using System;
using TMPro;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.UI.Panels;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Modules.Core.Modules.Scripts.Audio;
using Modules.Core.Modules.Scripts.UI.Elements;
using Modules.Core.Modules.Scripts.UI.Tools;
using Modules.LevelEvent.Scripts.Model.User;
using Modules.LevelEvent.Scripts.Model.User.Signals;
using Modules.LevelEvent.Scripts.UI;
using Raldetra.Meta.Core.Pool;

namespace AssetsContent.Scripts.UI
{
    public class CustomCoinsPanel : UiPanel<CoinsPanel.CoinsPanelData>
    {
        /// <summary>
        /// Format for the counter text; each zero is a digit place, so 42 becomes "0000042".
        /// </summary>
        [SerializeField] private string m_defaultFormat = "0000000";
        [SerializeField] private Transform m_targetTag;
        [SerializeField] private TMP_Text m_coinsValue;
        [SerializeField] private TransformPool m_coinPool;
        [SerializeField] private RectTransform m_contentRectTransform;
        [SerializeField] private LayoutGroup m_contentLayoutGroup;
        [SerializeField] private FlyItemLogic m_flyItemLogic;
        [SerializeField] private ParticleSystem m_increaseFxParticleSystem;
        /// <summary>
        /// Layouts rebuilt after every coin arrival so the wider number reflows at once.
        /// </summary>
        [SerializeField] private RectTransform[] rebuildTransforms;
        [SerializeField] private CanvasGroup m_canvasGroup;
        [Inject] private User User { get; }
        [Inject] private SignalBus SignalBus { get; }
        [Inject] public IAudioManager m_audioManager;
        public Transform TargetTag => m_targetTag;

        private IDisposable m_subscriber;
        /// <summary>
        /// Set by OnCoinsAwait until its last coin lands (and cleared by OnCustomCoinsAwait); while it
        /// is set, OnCoinsChanged leaves the label alone.
        /// </summary>
        private CoinsAwaiter m_lastAwaiter;
        /// <summary>
        /// Last user coin total seen, which OnCoinsChanged compares against to spot a decrease.
        /// </summary>
        private double m_lastCoinsCount;

        /// <summary>
        /// Reads the number back from the label, so the value depends on whatever format last wrote
        /// it; text that does not parse yields 0. The setter writes with "0", which adds no zero
        /// padding.
        /// </summary>
        private double ShowedCoins
        {
            get
            {
                double.TryParse(m_coinsValue.text, out double value);
                return value;
            }
            set => m_coinsValue.text = value.ToString("0");
        }

        /// <summary>
        /// Must run before any coin signal fires, because it registers both flight handlers and the
        /// user-coins subscription.
        /// </summary>
        public override void Initialize(UIPanelData data = null)
        {
            base.Initialize(data);
            SignalBus.Subscribe<AwaitStarsSignal>(OnCoinsAwait);
            SignalBus.Subscribe<AwaitCustomStarsSignal>(OnCustomCoinsAwait);
            m_subscriber = User.CoinsCountReactive.Subscribe(OnCoinsChanged);
        }

        public override void UpdatePanel(UIPanelData data = null)
        {
            base.UpdatePanel(data);
        }

        public override void ShowPanel(bool showInstance = false)
        {
            SignalBus.TryFire(new AnalyticsShowPanelSignal(GetType().Name));
            base.ShowPanel(showInstance);
            // Shows the user's coins padded by m_defaultFormat.
            m_coinsValue.text = User.CoinsCount.ToString(m_defaultFormat);
            m_canvasGroup.interactable = true;
            m_canvasGroup.DOFade(1, 0.2f);
            // Forces layout now so the width of the new text takes effect this frame rather than
            // at the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_contentRectTransform);
        }

        public override void HidePanel(bool hideInstance = false)
        {
            SignalBus.TryFire(new AnalyticsShowPanelSignal(GetType().Name, true));
            // Interaction is switched off before the 0.2 s fade so taps during the fade are
            // ignored; the base hide runs only once the fade completes.
            m_canvasGroup.interactable = false;
            m_canvasGroup.DOFade(0, 0.2f)
                .OnComplete(() => base.HidePanel(hideInstance));
        }

        private void OnCoinsAwait(CustomCoinsAwaiter awaiter)
        {
            m_lastAwaiter = awaiter;
            var coins = awaiter.Coins;
            // The label jumps by the full amount at once, before any coin lands.
            ShowedCoins += coins;
            var landed = 0;
            for (int i = 0; i < awaiter.Count; i++)
            {
                var pos = awaiter.Position;
                var tween = FlyCoin(pos);

                // Random start within 0.6 s plus a 0.05 s stagger per coin; for i = 4 the coin
                // leaves between 0.2 and 0.8 s.
                var delay = UnityEngine.Random.Range(0, 0.6f) + i * 0.05f;
                tween.SetDelay(delay).OnStart(() =>
                {
                    m_audioManager.PlaySound(StarRise);
                });
                // Runs once per flown item; the last one to land pays the coins and completes the
                // awaiter, once.
                tween.OnComplete(() =>
                {
                    if (++landed == awaiter.Count)
                    {
                        User.CoinsCount += coins;
                        m_lastAwaiter = null;
                        awaiter.CompleteAwait(this);
                    }
                    RebuildTransforms();
                    m_increaseFxParticleSystem.Play();

                    // Plays the counter sound 0.2 s after the coin lands.
                    var s = DOTween.Sequence();
                    s.PrependInterval(0.2f);
                    s.AppendCallback(() =>
                    {
                        m_audioManager.PlaySound(StarAddCounter);
                    });
                });
            }
        }

        private void OnCustomCoinsAwait(CustomCoinsAwaiter awaiter)
        {
            // Claims the awaiter for this panel and clears m_lastAwaiter, which lets
            // OnCoinsChanged update the label again.
            awaiter.IsRunning = false;
            awaiter.Provider = this;
            m_lastAwaiter = null;
            m_coinsValue.text = CustomCoinsModel.gameCoins.ToString(m_defaultFormat);
            var coins = awaiter.Coins;
            ShowedCoins += coins;
            // A zero position, which is the default for Vector3, falls back to the target tag's
            // position.
            if (awaiter.Position == default)
                awaiter.Position = TargetTag.position;
            Debug.Log($"FlyItemLogic: coins: {coins}, from: {awaiter.Position}");
            var rand = new System.Random();
            Action<ActivateMoneyParticleSignal> moneyParticle = signal =>
            {
                // Next(0, 4) returns 0 to 3, so the particle plays for three values in four when
                // the amount is positive; the gain sound plays every time.
                bool playParticle = rand.Next(0, 4) > 0 && signal.Amount > 0;
                if (playParticle)
                    m_increaseFxParticleSystem.Play();

                m_audioManager.PlaySound(StarAddCounter);
            };
            // One handler serves every coin of this flight and is removed when the first coin
            // lands.
            SignalBus.Subscribe(moneyParticle);
            for (var i = 0; i < awaiter.Count; i++)
            {
                // The signal's receiver supplies Main, the tween for this coin; the delay stagger
                // is the same as in OnCoinsAwait.
                var signal = new FlyMoneyEffectSignal(awaiter, m_contentRectTransform);
                SignalBus.TryFire(signal);

                var delay = UnityEngine.Random.Range(0, 0.6f) + i * 0.05f;
                // Without a receiver the coin flies from the awaiter's position.
                var tween = (signal.Main ?? FlyCoin(awaiter.Position))
                    .SetDelay(delay)
                    .OnStart(() =>
                    {
                        m_audioManager.PlaySound(StarRise);
                        SignalBus.TryFire(new ActivateMoneyParticleSignal { Amount = coins, FlyItemLogic = m_flyItemLogic });
                    });
                tween.OnComplete(() =>
                {
                    SignalBus.TryUnsubscribe(moneyParticle);
                    var awaiter = signal.Awaiter;
                    var newCount = awaiter.Coins;
                    // With no provider, the awaiter's Coins becomes the new game total and
                    // completion goes to the LoseScreenPanel found through the UIManager.
                    if (awaiter.Provider == null)
                    {
                        var newGameCoins = newCount;
                        // Overflow example: with maxStorageSize 100 and a new total of 120,
                        // bankCoins grows by 120 - 100 = 20 and gameCoins becomes 100.
                        if (newGameCoins <= CustomCoinsModel.maxStorageSize)
                            CustomCoinsModel.gameCoins = newGameCoins;
                        else
                        {
                            var bankCoins = newGameCoins - CustomCoinsModel.maxStorageSize;
                            CustomCoinsModel.bankCoins += bankCoins;
                            CustomCoinsModel.gameCoins = CustomCoinsModel.maxStorageSize;
                        }

                        // Listeners to gameCoinsChanged receive the stored total after every
                        // change.
                        if (CustomCoinsModel.gameCoinsChanged != null)
                            CustomCoinsModel.gameCoinsChanged.OnNext(CustomCoinsModel.gameCoins);

                        awaiter.CompleteAwait(MonoBehaviour.FindObjectOfType<Raldetra.ResultScreen.UI.Panels.LosePanel>());
                        awaiter = null;
                    }
                    else
                    {
                        {
                            // The user and the game total gain one coin per landing, with the
                            // same overflow into bankCoins.
                            User.CoinsCount += 1;
                            var newGameCoins = CustomCoinsModel.gameCoins + 1;
                            if (newGameCoins <= CustomCoinsModel.maxStorageSize)
                                CustomCoinsModel.gameCoins = newGameCoins;
                            else
                            {
                                var bankCoins = newGameCoins - CustomCoinsModel.maxStorageSize;
                                CustomCoinsModel.bankCoins += bankCoins;
                                CustomCoinsModel.gameCoins = CustomCoinsModel.maxStorageSize;
                            }

                            if (CustomCoinsModel.gameCoinsChanged != null)
                                CustomCoinsModel.gameCoinsChanged.OnNext(CustomCoinsModel.gameCoins);
                            awaiter.CompleteAwait(this);
                        }
                    }
                    // Runs after every branch: layouts refresh and the increase effect plays for
                    // each landed coin.
                    RebuildTransforms();
                    m_increaseFxParticleSystem.Play();

                    awaiter = null;
                });
            }
        }

        /// <summary>
        /// The label follows the user total unless an OnCoinsAwait flight is on its way. The count
        /// is recorded in every case.
        /// </summary>
        private void OnCoinsChanged(double value)
        {
            if (m_lastAwaiter != null)
            {
                m_lastCoinsCount = User.CoinsCount;
                return;
            }
            m_lastCoinsCount = User.CoinsCount;
            m_coinsValue.text = value.ToString(m_defaultFormat);
        }

        private void RebuildTransforms()
        {
            foreach (var item in rebuildTransforms)
                LayoutRebuilder.ForceRebuildLayoutImmediate(item);
        }

        /// <summary>
        /// Inspector context-menu entry that runs OnCoinsAwait with a 10-coin awaiter whose
        /// StartPosition is zero.
        /// </summary>
        [ContextMenu("Test Value")]
        private void TestValue()
        {
            OnCoinsAwait(new CustomCoinsAwaiter
            {
                Position = Vector3.zero,
                Coins = 10,
                Callback = () =>
                {
                }
            });
        }

        private const string StarRise = "StarRise";
        private const string StarAddCounter = "StarAddCounter";

        // A pooled coin flies from the given position to the counter.
        private Tween FlyCoin(Vector3 from)
        {
            var coin = m_coinPool.Spawn<Transform>(true);
            coin.position = from;
            return coin.DOMove(m_contentRectTransform.position, 0.5f).OnKill(() => m_coinPool.Despawn(coin));
        }
    }
}
