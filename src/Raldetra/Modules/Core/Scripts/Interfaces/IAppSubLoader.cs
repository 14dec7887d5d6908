/*
 * A loading step that returns its loader as an AbstractCommand and publishes progress through a
 * UniRx ReactiveProperty.
 */
using Raldetra.Core.Commands;
using UniRx;
namespace Raldetra.Modules.Core.Scripts.Interfaces
{
	public interface IAppSubLoader
	{
		/// <summary>
		/// Only a getter; subscribers are notified whenever the implementer sets a new float value.
		/// </summary>
		ReactiveProperty<float> LoadingProgress
		{
			get;
		}

		AbstractCommand GetLoader();
	}
}
