/*
 * An empty subclass of Module that adds nothing to its base.
 */
using Modules.Core.Modules.Scripts.ReworkModules.Modules;

namespace Meta.Examples.Modules
{
    public class Module2 : Module
    {
    }
}
