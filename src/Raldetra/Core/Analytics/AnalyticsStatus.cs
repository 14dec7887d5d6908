/*
 * Three consent states for data sharing; Enabled is 0, so it is the default value.
 */
namespace Raldetra.Core.Analytics
{
	public enum AnalyticsStatus
	{
		Enabled,
		Disabled,
		Awaiting
	}
}
