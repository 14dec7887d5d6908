using System;
using UnityEngine;

namespace Content.Scripts.Utils
{
	public static class IntToLayer
	{
		public static int ToLayer(int bitmask)
		{
			float num = Mathf.Log((float)bitmask, 2f);
			if (num % 1f == 0f)
			{
				return (int)num;
			}
			throw new Exception("Bitmask was used where layer was expected. Only LayerMasks using one layer are allowed.");
		}
	}
}
