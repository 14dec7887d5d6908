/*
 * Zenject MonoInstaller that binds the tracking-permission controller and its startup waiter.
 */
using Zenject;

namespace IDFA.Scripts.Installers
{
	public class IdfaInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			Container.Bind<IDFA.Core.IdfaController>().AsSingle();
			Container.BindInterfacesTo<IDFA.Scripts.Waiters.IdfaWaiter>().AsCached();
		}
	}
}
