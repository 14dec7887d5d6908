using UnityEngine;

namespace Modules.Core.Modules.Scripts.Extensions
{
    public static class Layers
    {
        public const string DEFAULT = "Default";
        public static readonly int DEFAULT_INDEX;
        public const string UI = "UI";
        public static readonly int UI_INDEX;
        public const string UI3D = "UI3D";
        public static readonly int UI3D_INDEX;
        public const string BOMB = "Bomb";
        public static readonly int BOMB_INDEX;
        public const string FLY_ITEM = "FlyItem";
        public static readonly int FLY_ITEM_INDEX;
        public const string HOURGLASS = "Hourglass";
        public static readonly int HOURGLASS_INDEX;
        public const string HOURGLASS_BALL = "HourglassBall";
        public static readonly int HOURGLASS_BALL_INDEX;

        public static void SetLayerOnAll(GameObject obj, int layer)
        {
        }
    }
}
