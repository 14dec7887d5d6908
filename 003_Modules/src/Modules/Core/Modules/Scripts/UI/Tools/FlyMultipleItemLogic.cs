using System;
using System.Runtime.InteropServices;
using Core.Modules.Modules.Scripts.UI.Elements;
using Core.UI.Components;
using Raldetra.Core.Extensions;
using Raldetra.Meta.Core.Pool;
using UI.Managers;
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

    public override void StartFlyItem(FlyItemData flyItemData, Action<double> onStepCompleted = null,
        Action onCompleted = null)
    {
        var pool = new TransformPool(componentType, flyItemData.CustomParent.Parent, m_maxItemsCount);
        flyItemData.CustomParent.gameObject.SetActive(true);

        for (var i = 0; i < m_maxItemsCount; i++)
        {
            var item = pool.Spawn<Transform>(true);
            item.localScale = Vector3.one;
            item.localPosition = Vector3.zero;

            var curAdd = 0.0;
            var add = flyItemData.Number / m_maxItemsCount;

            item.GetComponent<FlyItemToUI>().ShowFlyAnimation(flyItemData.GameCamera,
                    flyItemData.FinishPosition, new Vector4(m_explosionRadius.x, m_explosionRadius.x,
                        m_explosionRadius.y, m_explosionRadius.y),
                    m_waitTime + UnityEngine.Random.Range(m_minFlyInterval, m_maxFlyInterval), Duration,
                    _ =>
                    {
                        curAdd += add;
                        onStepCompleted?.Invoke(add);
                        pool.Despawn(item);

                        if (curAdd >= flyItemData.Number)
                        {
                            flyItemData.CustomParent.gameObject.SetActive(false);
                            onCompleted?.Invoke();
                        }
                    }
                );
        }
    }

    public override void Stop()
    {
    }
}
