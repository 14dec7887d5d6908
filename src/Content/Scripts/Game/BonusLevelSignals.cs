namespace Content.Scripts.Game
{
    // The bonus level's signals (BonusLevelWidget): show the kill-all hint, show the kill counter,
    // hide the hint once all targets are down, and a bonus enemy died.
    public class SignalForShowWidgetKillAll
    {
    }

    public class SignalForShowKillCounter
    {
    }

    public class SignalForHideWidgetKillAll
    {
    }

    public class SignalForEnemyDeadContainBonusLevelWidget
    {
    }
}
