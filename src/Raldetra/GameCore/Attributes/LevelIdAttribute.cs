/*
 * A PropertyAttribute with no members, so it only marks what it decorates.
 */
using UnityEngine;

namespace Raldetra.GameCore.Attributes
{
    public class LevelIdAttribute : PropertyAttribute
    {
    }
}
