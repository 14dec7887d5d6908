/*
 * Signal carrying a show operation and a module name.
 */
using Raldetra.Modules.Core.Modules.ReworkModules.Operations;

namespace Modules.Core.Modules.ReworkModules.Signals
{
	public class ShowModuleSignal
	{
		public ShowModuleSignal(ShowModuleOperation operation, string moduleName)
		{
			Operation = operation;
			ModuleName = moduleName;
		}

		public ShowModuleOperation Operation { get; }

		public string ModuleName { get; }
	}
}
