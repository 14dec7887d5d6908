/*
 * Serializable data model holding one settable counter, ProfitMultiplierTryIndex.
 */
using System;
namespace Raldetra.ResultScreen.DataModel
{
    [Serializable]
    public class ResultScreenDataModel
    {
        public int ProfitMultiplierTryIndex { get; set; }
    }
}
