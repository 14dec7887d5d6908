/*
 * Declares view settings for an item: a scale multiplier and an optional rotation override.
 */
using UnityEngine;

namespace Modules.Core.Modules.Scripts.Model.Item
{
    public interface IItemView
    {
        float MultipleScale { get; }
        bool NeedOverrideRotation { get; }
        Vector3 OverrideRotation { get; }
    }
}
