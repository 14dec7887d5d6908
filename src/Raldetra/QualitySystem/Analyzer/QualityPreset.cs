/*
 * Pairs a quality tier with the graphics settings used for it.
 */
using System;

namespace Raldetra.QualitySystem.Analyzer
{
    [Serializable]
    public class QualityPreset
    {
        public QualityLevel QualityLevel;
        public QualityData Data;
    }
}
