/*
 * Serializable angle band with an integer multiplier; InRange excludes both bounds, so an angle
 * equal to AngleFrom fails.
 */
using System;

namespace AssetsContent.Scripts.UI.Widgets
{
    [Serializable]
    public struct AngleMultiplierStruct
    {
        public float AngleFrom;
        public float AngleTo;
        public int Multiplier;
        
        public bool InRange(float angle) => AngleFrom < angle && AngleTo > angle;
    }
}
