/*
 * Panel data that carries one integer position to the receiving panel.
 */
using Modules.Core.Modules.Scripts.UI.Panels;

namespace Raldetra.ResultScreen.UI.Data
{
  public class LeaderboardPositionData: UIPanelData
  {
    public int Position { get; set; }
  }
}
