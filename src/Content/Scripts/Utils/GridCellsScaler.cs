/*
 * On Start, resizes only the height of a grid layout's cells from the screen's aspect ratio and
 * keeps the cell width.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Content.Scripts.Utils
{
	public class GridCellsScaler : MonoBehaviour
	{
		private void Start()
		{
			this.CopyValues();
		}

		private void CopyValues()
		{
			// This is the height the screen would have at a width of 1920; the float literal keeps
			// the division fractional. Example: a 2400x1080 screen gives 864 and a ratio of 0.8,
			// so with m_fullHdHeight 1000 and m_scaleCoeff 0.97 the cell height is 1000*0.2/0.97 ≈
			// 206.2.
			float scaledHeight = 1920f / Screen.width * Screen.height;
			float heightRatio = scaledHeight / 1080f;
			this.m_gridLayout.cellSize = new Vector2(this.m_gridLayout.cellSize.x, this.m_fullHdHeight * (1f - heightRatio) * (1f / this.m_scaleCoeff));
		}

		[SerializeField]
		private RectTransform m_rt;

		[SerializeField]
		private float m_fullHdHeight;

		[SerializeField]
		private GridLayoutGroup m_gridLayout;

		[SerializeField]
		[Range(0.5f, 1.2f)]
		private float m_scaleCoeff = 0.97f;
	}
}
