/*
 * Holds Unity layer names as constants, each paired with its numeric index looked up once, plus a
 * helper that puts a whole object hierarchy on one layer. Indices come from LayerMask.NameToLayer,
 * which gives -1 for a name not defined in the project's layer settings. SetLayerOnAll walks the
 * hierarchy depth-first, parent before children.
 */
using UnityEngine;

namespace Modules.Core.Modules.Scripts.Extensions
{
    public static class Layers
    {
        public const string DEFAULT = "Default";
        /// <summary>
        /// Static readonly, so the lookup runs once when the class is first initialized, not on
        /// every use.
        /// </summary>
        public static readonly int DEFAULT_INDEX = LayerMask.NameToLayer(DEFAULT);
        public const string UI = "UI";
        public static readonly int UI_INDEX = LayerMask.NameToLayer(UI);
        public const string UI3D = "UI3D";
        public static readonly int UI3D_INDEX = LayerMask.NameToLayer(UI3D);
        public const string BOMB = "Bomb";
        public static readonly int BOMB_INDEX = LayerMask.NameToLayer(BOMB);
        public const string FLY_ITEM = "FlyItem";
        public static readonly int FLY_ITEM_INDEX = LayerMask.NameToLayer(FLY_ITEM);
        public const string HOURGLASS = "Hourglass";
        public static readonly int HOURGLASS_INDEX = LayerMask.NameToLayer(HOURGLASS);
        public const string HOURGLASS_BALL = "HourglassBall";
        public static readonly int HOURGLASS_BALL_INDEX = LayerMask.NameToLayer(HOURGLASS_BALL);

        /// <summary>
        /// Example: a root with two children, each with one child, sets five objects; the root goes
        /// first, then each branch in full.
        /// </summary>
        public static void SetLayerOnAll(GameObject obj, int layer)
        {
            obj.layer = layer;
            // Enumerating a Transform yields only direct children, so the recursion is what
            // reaches deeper levels.
            foreach (Transform child in obj.transform)
                SetLayerOnAll(child.gameObject, layer);
        }
    }
}
