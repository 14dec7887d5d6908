/*
 * Signal carrying a hide operation and a module name.
 */
using Raldetra.Modules.Core.Modules.ReworkModules.Operations;

namespace Modules.Core.Modules.ReworkModules.Signals
{
	public class HideModuleSignal
	{
		public HideModuleSignal(HideModuleOperation operation, string moduleName)
		{
			Operation = operation;
			ModuleName = moduleName;
		}

		public HideModuleOperation Operation { get; }

		public string ModuleName { get; }
	}
}
