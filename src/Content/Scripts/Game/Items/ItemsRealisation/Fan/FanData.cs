/*
 * A serializable data holder with a single IsVertical flag.
 */
using System;

namespace Content.Scripts.Game.Items.ItemsRealisation.Fan
{
    [Serializable]
    public class FanData
    {
        public bool IsVertical;
    }
}
