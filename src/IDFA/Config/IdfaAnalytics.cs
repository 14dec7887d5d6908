/*
 * A shared, mutable static dictionary of parameters that starts empty.
 */
using System.Collections.Generic;

namespace IDFA.Config
{
	public static class IdfaAnalytics
	{
		public static Dictionary<string, object> Params = new Dictionary<string, object>();
	}
}
