/*
 * Shows the user's coin count and animates changes to it. Initialize subscribes to CoinsAwaiter
 * messages on the signal bus. Messages aimed at this panel's target tag play a particle effect and
 * a fly animation whose steps raise the displayed amount, then run the awaiter's callback.
 * UpdatePanel sets the displayed value and subscribes to the reactive coin count, whose changes
 * are tweened onto the text. HidePanel drops that subscription.
 */
#region

using System;
using DG.Tweening;
using Raldetra.Core.Extensions;
using Raldetra.Meta.Core.Pool;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.UI.Elements;
using Modules.Core.Modules.Scripts.UI.Tools;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

#endregion

namespace Modules.Core.Modules.Scripts.UI.Panels;

public class CoinsPanel : UiPanel<CoinsPanel.CoinsPanelData>
{
    [SerializeField] private string m_defaultFormat;
    
    #region ReferencesMembers

    [SerializeField] private Transform m_targetTag;
    [SerializeField] private TMP_Text m_coinsValue;
    [SerializeField] private TransformPool m_coinPool;
    [SerializeField] private RectTransform m_contentRectTransform;
    [SerializeField] private LayoutGroup m_contentLayoutGroup;

    [SerializeField] private FlyItemLogic m_flyItemLogic;
    [SerializeField] private ParticleSystem m_increaseFxParticleSystem;

    #endregion

    #region PrivateMembers

    [Inject] private User User { get; }
    [Inject] private SignalBus SignalBus { get; }
    private IDisposable m_subscriber;
    private IDisposable m_coinsSubscriber;
    private CoinsAwaiter m_lastAwaiter;

    private double m_lastCoinsCount;

    #endregion


    #region Getter

    public Transform TargetTag => m_targetTag;

    /// <summary>
    /// Setting this keeps the cached number and the label in step, so tweens read back what is
    /// shown.
    /// </summary>
    private double ShowedCoins
    {
        get => m_lastCoinsCount;
        set
        {
            m_lastCoinsCount = value;
            m_coinsValue.text = m_lastCoinsCount.ToDoubleString(2);
        }
    }

    #endregion

    #region Methods

    public override void Initialize(UIPanelData data = null)
    {
        base.Initialize(data);
        m_subscriber = SignalBus.GetStream<CoinsAwaiter>().Subscribe(OnCoinsAwait);
        ShowPanel(true);
    }

    public override void UpdatePanel(UIPanelData data = null)
    {
        // A zero anchor means keep the panel's current position.
        if (m_preparedData.AnchorPosition != Vector2.zero)
            m_rectTransform.anchoredPosition = m_preparedData.AnchorPosition;

        ShowedCoins = User.CoinsCount;
        // Dispose the earlier subscription so repeated UpdatePanel calls don't stack handlers.
        m_coinsSubscriber?.Dispose();
        m_coinsSubscriber = User.CoinsCountReactive.Subscribe(OnCoinsChanged);
    }

    public override void ShowPanel(bool showInstance = false)
    {
        base.ShowPanel(showInstance);
        // Rebuild the layout right away so the content has its correct size when it first appears.
        LayoutRebuilder.ForceRebuildLayoutImmediate(m_contentRectTransform);
    }

    public override void HidePanel(bool hideInstance = false)
    {
        m_coinsSubscriber?.Dispose();
        base.HidePanel(hideInstance);
    }


    private void OnCoinsAwait(CoinsAwaiter awaiter)
    {
        // Awaiters carry the tag of the panel they target, so this ignores awaiters meant for
        // other panels.
        if (awaiter.Tag != m_targetTag) return;

        // Only the newest awaiter is kept, so if a second award starts before the first lands,
        // only the second's callback runs.
        m_lastAwaiter = awaiter;
        m_increaseFxParticleSystem.Play();
        m_flyItemLogic.StartFlyItem(new FlyItemData(awaiter.PreparedCoins, new Vector2(64, 0), Vector3.zero, m_coinPool), d =>
        {
            // Shows the current balance minus the amount still in flight. For example, with
            // CoinsCount 500, PreparedCoins 100 and 30 landed, it shows 430.
            ShowedCoins = User.CoinsCount - m_lastAwaiter.PreparedCoins + d;
        }, () =>
        {
            if (m_lastAwaiter == awaiter)
                awaiter.Callback();
        });
    }

    private void OnCoinsChanged(double value)
    {
        // Duration is min(1 + max(0, old − new) / 10000, 3). A drop from 25000 to 5000 takes 3
        // seconds, and any increase takes 1 second. OnComplete then sets the exact value.
        DOTween.To(() => m_lastCoinsCount, x =>
        {
            ShowedCoins = x;
        }, value, Mathf.Min(1 + Mathf.Max(0, (float)m_lastCoinsCount - (float)value) / 10000f, 3)).OnComplete(() =>
        {
            ShowedCoins = value;
        });
    }

    #endregion


    #region EditorMethods

    [ContextMenu(nameof(TestValue))]
    private void TestValue()
    {
    }

    #endregion

    #region DataContainer

    public class CoinsPanelData : UIPanelData
    {
        public Vector2 AnchorPosition { get; set; }
    }

    #endregion
}
