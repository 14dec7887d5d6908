/*
 * Serializable reference to an addressable UIPanel, adding a read-only panel id.
 */
namespace Modules.Core.Modules.Scripts.Utils.Addressables
{
	[System.Serializable]
	public class PanelAssetReference : ComponentReference<UIPanel>
	{
		public PanelAssetReference(string guid) : base(guid)
		{
		}

		public string PanelId => AssetGUID;
	}
}
