/*
 * Command that holds an AssetsProvider for preloading assets, with OnAssetsLoaded as its
 * completion callback.
 */
using Raldetra.Core.Commands;
using Raldetra.Modules.Core.Addressables.Assets;
using Zenject;

namespace Modules.Core.Modules.Scripts.Commands.custom
{
	public class PreloadAssetsCommand : AbstractCommand
	{
		private readonly AssetsProvider m_assetsProvider;

		public PreloadAssetsCommand(AssetsProvider assetsProvider)
		{
			m_assetsProvider = assetsProvider;
		}
		
		public override void Execute()
		{
			m_assetsProvider.Preload(OnAssetsLoaded);
		}

		private void OnAssetsLoaded()
		{
			OnCompleted(true);
		}

		public class Factory : PlaceholderFactory<PreloadAssetsCommand>
		{
		}
    }
}
