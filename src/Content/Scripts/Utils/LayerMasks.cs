using UnityEngine;

namespace Content.Scripts.Utils
{
	/// <summary>
	/// Layer masks of the level's layers.
	/// </summary>
	public static class LayerMasks
	{
		public static readonly int FloorLayer = LayerMask.GetMask("Floor");
	}
}
