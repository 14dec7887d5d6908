using Content.Configs;
using Content.Scripts.Game.Character.Presenter;
using UnityEngine;

namespace Content.Scripts.Utils
{
	public class WallMaterialSetter : MonoBehaviour
	{
		public void ApplyColor()
		{
			string colorHex = this.wallColorEnum.ToString();
			Material material = this.m_wallMaterialsConfig.helps.Find((WallMaterialsConfig.WallColorData x) => x.colorId == colorHex).material;
			if (this.m_wallRenderer != null)
			{
				this.m_wallRenderer.material = material;
			}
		}

		private void Awake()
		{
			if (this.m_setup)
			{
				this.ApplyColor();
			}
		}

		[SerializeField]
		private WallMaterialsConfig m_wallMaterialsConfig;

		[SerializeField]
		[Space]
		private bool m_setup;

		[SerializeField]
		private WallMaterialsConfig.WallColorEnum wallColorEnum;

		[SerializeField]
		private Renderer m_wallRenderer;
	}
}
