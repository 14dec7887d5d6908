/*
 * Contract for movers that advance a given transform on each Tick call.
 */
using UnityEngine;

namespace Content.Scripts.BaseCharacters.Interfaces
{
    public interface IMovementController
    {
        void Tick(Transform movingTransform);
    }
}
