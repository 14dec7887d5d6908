/*
 * Maps an arrow angle to a multiplier. The first entry whose AngleTo is at least the angle wins,
 * so entries must be ordered by ascending AngleTo. Angles beyond every entry give -1.
 */
using System;
using UnityEngine;

namespace AssetsContent.Scripts.UI.Widgets
{
	[Serializable]
	public class MultiplierWheelData
	{
		public int GetMultiplierBy(float angle)
		{
			for (int i = 0; i < this.angleMultipliers.Length; i++)
			{
				if (angle <= this.angleMultipliers[i].AngleTo)
				{
					return this.angleMultipliers[i].Multiplier;
				}
			}
			return -1;
		}

		public float MaxAngle;

		public float MinAngle;

		[SerializeField]
		private AngleMultiplierStruct[] angleMultipliers;
	}
}
