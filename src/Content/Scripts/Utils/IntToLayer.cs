/*
 * Converts a single-layer bitmask to its layer index. For example, 256 has log2 8, so it gives
 * layer 8. Masks with several bits or no bits throw.
 */
using System;
using UnityEngine;

namespace Content.Scripts.Utils
{
	public static class IntToLayer
	{
		public static int ToLayer(int bitmask)
		{
			float layer = Mathf.Log(bitmask, 2f);
			if (layer % 1f == 0f)
			{
				return (int)layer;
			}
			throw new Exception("Bitmask was used where layer was expected. Only LayerMasks using one layer are allowed.");
		}
	}
}
