/*
 * Carries a pending coin award: target transform, amount and completion callback.
 */
using System;

namespace Modules.Core.Modules.Scripts.UI.Elements;

using UnityEngine;

public class CoinsAwaiter
{
    public Transform Tag { get; set; }
    public double PreparedCoins { get; set; }
    public Action Callback { get; set; }
}
