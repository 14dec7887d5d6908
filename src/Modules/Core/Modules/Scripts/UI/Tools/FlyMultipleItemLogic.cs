/*
 * Splits one award across a fixed number of pooled items, each flying to the target after a random
 * delay. Every landing adds an equal share to a running total and reports it. The last landing
 * hides the pool canvas and fires completion. Stop despawns any items still in flight.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Raldetra.Meta.Core.Pool;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.UI.Tools;

[CreateAssetMenu(fileName = "New Fly Multiple Item Logic", menuName = "Tools/UI/Fly Multiple Item Logic", order = 0)]
public class FlyMultipleItemLogic : FlyItemLogic
{
    [SerializeField] [Header("Logic")] private int m_maxItemsCount = 10;
    [SerializeField] private Vector2 m_explosionRadius = new Vector2(20, 20);
    [SerializeField] private float m_minFlyInterval = 0.01f;
    [SerializeField] private float m_maxFlyInterval = 0.2f;
    [SerializeField] [Header("Animation")] private float m_waitTime = 0.1f;

    private readonly List<Transform> m_flyingItems = new List<Transform>();
    private TransformPool m_pool;

    public override void StartFlyItem(FlyItemData flyItemData, Action<double> onStepCompleted = null,
        Action onCompleted = null)
    {
        // The pool is kept in a field so Stop can despawn in-flight items.
        var pool = m_pool = flyItemData.Pool;
        pool.CanvasHolder.gameObject.SetActive(true);

        var curAdd = 0.0;
        // This is the share per landing. For example, 100 across 10 items gives 10 per landing, so
        // the total reaches 100 on the last one.
        var add = flyItemData.ItemsCount / m_maxItemsCount;
        var landed = 0;

        for (var i = 0; i < m_maxItemsCount; i++)
        {
            var item = pool.Spawn<Transform>(true);
            item.localScale = Vector3.one;
            item.localPosition = Vector3.zero;
            m_flyingItems.Add(item);

            // The radius vector repeats x, then y. The delay is the wait time plus a random
            // interval, which staggers the landings.
            item.GetComponent<FlyItemToUI>().ShowFlyAnimation(Camera.main,
                    flyItemData.TargetPosition, new Vector4(m_explosionRadius.x, m_explosionRadius.x,
                        m_explosionRadius.y, m_explosionRadius.y),
                    m_waitTime + UnityEngine.Random.Range(m_minFlyInterval, m_maxFlyInterval), m_flyTime,
                    _ =>
                    {
                        curAdd += add;
                        onStepCompleted?.Invoke(curAdd);
                        m_flyingItems.Remove(item);
                        pool.Despawn(item);

                        // This counts every landing. Completion fires only once all
                        // m_maxItemsCount items have arrived.
                        if (++landed == m_maxItemsCount)
                        {
                            pool.CanvasHolder.gameObject.SetActive(false);
                            onCompleted?.Invoke();
                        }
                    }
                );
        }
    }

    public override void Stop()
    {
        // Returns unfinished items to the pool; their landing callbacks then never run.
        foreach (var item in m_flyingItems)
            m_pool.Despawn(item);
        m_flyingItems.Clear();
        m_pool?.CanvasHolder.gameObject.SetActive(false);
    }
}
