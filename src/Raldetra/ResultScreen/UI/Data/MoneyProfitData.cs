/*
 * Panel data carrying a multiplier, a win flag and a soft-money profit amount.
 */
namespace Raldetra.ResultScreen.UI.Data
{
    public class MoneyProfitData : UIPanelData
    {
        public int Multiplier { get; set; }
        public bool IsWin { get; set; }
        public double SoftMoneyProfit { get; set; }
    }
}
