/*
 * Three subscription stages; None is 0, so it is the default.
 */
namespace Raldetra.Core.Enums
{
	public enum SubscriptionStage
	{
		None,
		Inactive,
		Show
	}
}
