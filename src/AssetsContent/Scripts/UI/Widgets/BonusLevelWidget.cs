/*
 * Drives the bonus-level overlay: a kill-all hint, a kill counter and a target-eliminated banner,
 * each on its own canvas group. Awake hides all three and shows the hint; Start writes the
 * starting count from the current level. After that, signals fade the groups in and out and
 * advance the counter, and OnDestroy removes the same four handlers.
 */
using Content.Scripts.Game;
using DG.Tweening;
using Raldetra.GameCore.Gameplay.Loader;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using Zenject;

namespace AssetsContent.Scripts.UI.Widgets
{
    public class BonusLevelWidget : MonoBehaviour
    {
        [Header("CanvasGroup")] [SerializeField]
        private CanvasGroup m_killAllCG;

        [SerializeField] private CanvasGroup m_killCounterCG;
        [SerializeField] private CanvasGroup m_targetEliminatedCG;
        [Header("Spine animation")] [SerializeField]
        private Spine.Unity.SkeletonGraphic m_skeletonGraphic;

        [SpineAnimation] public string m_animation;
        [Header("Texts")] [SerializeField] private TextMeshProUGUI m_text;
        [SerializeField] private GameObject m_checkImage;
        [Header("Show/Hide parametres")] [SerializeField]
        private float m_showHintDuration;

        [SerializeField] private float m_hideHintDelay;
        [SerializeField] private float m_showCounterDuration;

        private LevelLoader m_levelLoader;
        private CustomLevelInfo m_currentLevel;
        /// <summary>
        /// Kills counted since load; UpdateText caps it at the level total.
        /// </summary>
        private int m_deadEnemies;

        [Inject] private SignalBus m_signalBus;

        private void Awake()
        {
            m_killAllCG.alpha = 0;
            m_killCounterCG.alpha = 0;
            m_targetEliminatedCG.alpha = 0;

            if (m_killAllCG != null)
            {
                m_killAllCG.alpha = 0;
                m_killAllCG.gameObject.SetActive(false);
                ShowKillAll();
            }

            m_signalBus.Subscribe<SignalForShowWidgetKillAll>(ShowKillAll);
            m_signalBus.Subscribe<SignalForHideWidgetKillAll>(PlayEliminated);
            m_signalBus.Subscribe<SignalForShowKillCounter>(ShowCounter);
            m_signalBus.Subscribe<SignalForEnemyDeadContainBonusLevelWidget>(OnBonusEnemyDead);
        }

        // Needs a LevelLoader in the scene whose current level is a CustomLevelInfo, because
        // UpdateText reads its OverallAmount.
        // The loader sets its current level once the level's objects (this widget among them)
        // have woken, so the count is written here.
        private void Start()
        {
            SetupEnemiesCount();
        }

        private void ShowCounter()
        {
            m_killCounterCG.DOFade(1, m_showCounterDuration);
            if (m_killAllCG != null)
            {
                // The hint's fade-out starts after m_hideHintDelay, but its object is switched off
                // within the same call.
                m_killAllCG.DOFade(0, m_showCounterDuration).SetDelay(m_hideHintDelay);
                m_killAllCG.gameObject.SetActive(false);
            }
        }

        private void PlayEliminated()
        {
            m_skeletonGraphic.startingAnimation = m_animation;
            // The hint stops taking input, the counter is set fully visible and its check mark is
            // shown.
            m_killAllCG.interactable = m_killAllCG.blocksRaycasts = false;
            m_killCounterCG.alpha = 1;
            m_checkImage.SetActive(true);
            // Two tweens run on the banner: a 0.5 s fade in, then a fade out that starts after 5
            // s, so it stays at full alpha for about 4.5 s.
            m_targetEliminatedCG.DOFade(1, 0.5f);
            m_targetEliminatedCG.DOFade(0, 0.5f).SetDelay(5f);
        }

        private void ShowKillAll()
        {
            if (m_killAllCG != null)
            {
                m_killAllCG.gameObject.SetActive(true);
                m_skeletonGraphic.startingAnimation = m_animation;
                m_killAllCG.DOFade(1, m_showHintDuration);
            }
        }

        private void SetupEnemiesCount()
        {
            if (m_levelLoader == null)
                m_levelLoader = FindObjectOfType<LevelLoader>();
            if (m_currentLevel == null)
                m_currentLevel = m_levelLoader.CurrentLevel as CustomLevelInfo;
            UpdateText();
        }

        private void OnBonusEnemyDead()
        {
            m_deadEnemies++;
            UpdateText();
        }

        private void UpdateText()
        {
            // Clamp example: with OverallAmount 10, an eleventh death still shows "10/10".
            if (m_deadEnemies > m_currentLevel.OverallAmount)
                m_deadEnemies = m_currentLevel.OverallAmount;

            m_text.text = $"{m_deadEnemies}/{m_currentLevel.OverallAmount}";
        }

        private void OnDestroy()
        {
            m_signalBus.Unsubscribe<SignalForShowWidgetKillAll>(ShowKillAll);
            m_signalBus.Unsubscribe<SignalForShowKillCounter>(ShowCounter);
            m_signalBus.Unsubscribe<SignalForHideWidgetKillAll>(PlayEliminated);
            m_signalBus.Unsubscribe<SignalForEnemyDeadContainBonusLevelWidget>(OnBonusEnemyDead);
        }
    }
}
