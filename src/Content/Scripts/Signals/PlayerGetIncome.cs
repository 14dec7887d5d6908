/*
 * Serializable signal stating which kind of income the player received.
 */
using System;

namespace Content.Scripts.Signals
{
    [Serializable]
    public class PlayerGetIncome
    {
        public IncomeType IncomeType;
    }
}
