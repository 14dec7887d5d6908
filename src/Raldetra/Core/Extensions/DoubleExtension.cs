namespace Raldetra.Core.Extensions
{
	public static class DoubleExtension
	{
		// The value with at most the given number of decimals, trailing zeros dropped: 12.5 gives "12.5".
		public static string ToDoubleString(this double value, int decimals)
		{
			return value.ToString("0." + new string('#', decimals));
		}
	}
}
