/*
 * A loading step that returns its loader as an AbstractCommand and publishes progress through a
 * UniRx ReactiveProperty.
 */
using Raldetra.Core.Commands;
using Il2CppDummyDll;
using UniRx;
namespace Raldetra.Modules.Core.Scripts.Interfaces
{
	[Token(Token = "0x200001B")]
	public interface IAppSubLoader
	{
		/// <summary>
		/// Only a getter; subscribers are notified whenever the implementer sets a new float value.
		/// </summary>
		[Token(Token = "0x1700001B")]
		ReactiveProperty<float> LoadingProgress
		{
			[Token(Token = "0x6000089")]
			get;
		}

		[Token(Token = "0x600008A")]
		AbstractCommand GetLoader();
	}
}
