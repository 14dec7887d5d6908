/*
 * Places the data's 3D model under a UI3DObject holder, using either the given object itself or a
 * fresh copy, depending on m_instantiateNewGameObject. In copy mode, both show and hide remove the
 * holder's first child, so each show replaces the copy left by an earlier one.
 */
using Raldetra.Core.Ui.Widgets;
using Raldetra.ResultScreen.UI.Data;
using Modules.Core.Modules.Scripts.UI.Utils;
using Object = UnityEngine.Object;
using UnityEngine;

namespace Raldetra.ResultScreen.UI.Widgets
{
	public class Model3DWidget : UiAnimatedWidget<ModelData>
	{
		[SerializeField] private UI3DObject m_productUI3DObject;
		[SerializeField] private bool m_instantiateNewGameObject;

		public override void ShowWidget(UIPanelData widgetData, bool immediate = false)
		{
			base.ShowWidget(widgetData, immediate);
			
			Debug.Log("Create 3D Model for " + Data.Model3d.name);
			
			// Delete 3D resource if exists (a copy made here; a given model is not ours to destroy)
			if (m_instantiateNewGameObject && m_productUI3DObject.transform.childCount > 0)
			{
				// Destroy takes effect at the end of the frame, so the old copy stays a child
				// until then, and the new model becomes a second child in the meantime.
				Object.Destroy(m_productUI3DObject.transform.GetChild(0).gameObject);
			}
			var productModel = m_instantiateNewGameObject
				? Instantiate(Data.Model3d)
				: Data.Model3d;
			
			// SetParent keeps the world pose by default, so the local position and scale are reset
			// afterwards to put the model at the holder's origin at unit scale. Rotation is left
			// as it was.
			productModel.transform.SetParent(m_productUI3DObject.transform);
			productModel.transform.localPosition = Vector3.zero;
			productModel.transform.localScale = Vector3.one;
		}
		
		public override void HideWidget(bool immediate = false)
		{
			if (m_instantiateNewGameObject && m_productUI3DObject.transform.childCount > 0)
			{
				Object.Destroy(m_productUI3DObject.transform.GetChild(0).gameObject);
			}
			base.HideWidget(immediate);
		}
	}
}
