/*
 * Gives a wall renderer the material that a WallMaterialsConfig maps to the selected color enum.
 * This happens on Awake when m_setup is set, or whenever ApplyColor is called.
 */
using Content.Configs;
using UnityEngine;

namespace Content.Scripts.Utils
{
	public class WallMaterialSetter : MonoBehaviour
	{
		public void ApplyColor()
		{
			// Find returns the first entry with the matching enum, and the lookup runs even when
			// no renderer is assigned.
			Material material = this.m_wallMaterialsConfig.WallColorDatas.Find((WallMaterialsConfig.WallColorData x) => x.WallColorEnumType == this.wallColorEnum).WallMaterial;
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
