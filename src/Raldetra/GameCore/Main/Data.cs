/*
 * An empty serializable class that holds no fields.
 */
using System;

namespace Raldetra.GameCore.Main
{
    [Serializable]
    public class Data
    {
    }
}
