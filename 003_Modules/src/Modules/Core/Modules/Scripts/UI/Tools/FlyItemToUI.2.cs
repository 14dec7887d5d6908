using UnityEngine;

namespace Modules.Core.Modules.Scripts.UI.Tools
{
    public class FlyItemToUI : MonoBehaviour
    {
    }
}
