/*
 * Analytics signals of the level props, fired on the SignalBus.
 */
public static class AnalyticSignals
{
	public static class UI
	{
		public class BreakZone { }

		public class ButtonPressed { }
	}
}
