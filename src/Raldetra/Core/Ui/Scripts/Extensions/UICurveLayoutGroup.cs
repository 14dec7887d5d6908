/*
 * Lays its children out along a curve; nothing is drawn here, so Rebuild has nothing to place.
 */
using UnityEngine;

namespace Raldetra.Core.Ui.Scripts.Extensions
{
    public class UICurveLayoutGroup : MonoBehaviour
    {
        public void Rebuild()
        {
        }
    }
}
