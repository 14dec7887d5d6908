/*
 * Lose panel variant that requires a rewarded video before the level restarts.
 */
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.ResultScreen.Configs;
using Raldetra.ResultScreen.UI.Data;

namespace Raldetra.ResultScreen.UI.Panels
{
  public class RestartPanel : LosePanel
  {
    protected override bool RestartNeedRv => true;
  }
}
