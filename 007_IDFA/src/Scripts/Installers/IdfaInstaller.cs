/*
 * Zenject MonoInstaller whose InstallBindings override adds nothing to the container.
 */
using Zenject;

namespace IDFA.Scripts.Installers
{
	public class IdfaInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
		}
	}
}
