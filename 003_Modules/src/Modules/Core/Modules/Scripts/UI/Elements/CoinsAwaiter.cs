using System;
using Core.Modules.Modules.Scripts.UI.Elements;
using Raldetra.Core.Extensions;
using Modules.Core.Modules.Scripts.Model.Balance;
using Modules.Core.Modules.Scripts.Services.User.Signals;

namespace Modules.Core.Modules.Scripts.UI.Elements;

using UnityEngine;

public class CoinsAwaiter
{
    public Transform Tag { get; }
    public double PreparedCoins { get; }
    public Action Callback { get; }
}
