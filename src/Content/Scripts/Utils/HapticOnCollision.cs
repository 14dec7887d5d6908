/*
 * Plays a haptic pulse of the configured type when this object collides with, or enters a trigger
 * with, an object on the affected layer. Both handlers use the same rule. IntToLayer turns the
 * affectedLayers mask into a single layer index, which is compared for equality with the other
 * object's layer. Optional debug logs name the parent and the other object.
 */
using Game.Scripts.Utils;
using MoreMountains.NiceVibrations;
using UnityEngine;

namespace Content.Scripts.Utils
{
	public class HapticOnCollision : BaseComponentOnTrigger
	{
		public virtual void OnCollisionEnter(Collision collision)
		{
			if (this.isNeedDebug)
			{
				Debug.Log(string.Concat(new string[]
				{
					"On OnCollisionEnter with ",
					base.transform.parent.name,
					" with object ",
					collision.gameObject.name,
					" ",
					base.transform.parent.name
				}));
			}
			// Because the check compares against a single index, a mask holding several layers, or
			// none, makes ToLayer throw instead of matching.
			if (IntToLayer.ToLayer(this.affectedLayers.value) == collision.gameObject.layer)
			{
				Debug.Log(string.Concat(new string[]
				{
					"Activate haptic from ",
					base.transform.parent.name,
					" out ",
					collision.gameObject.name,
					" ",
					base.transform.parent.name
				}));
				// Hit logging is unconditional here, unlike the isNeedDebug log above.
				MMVibrationManager.Haptic(this.hapticType, false, false, this);
			}
		}

		private void OnTriggerEnter(Collider other)
		{
			if (this.isNeedDebug)
			{
				Debug.Log(string.Concat(new string[]
				{
					"On OnTriggerEnter with ",
					base.transform.parent.name,
					" with object ",
					other.gameObject.name,
					" ",
					base.transform.parent.name
				}));
			}
			if (IntToLayer.ToLayer(this.affectedLayers.value) == other.gameObject.layer)
			{
				Debug.Log(string.Concat(new string[]
				{
					"Activate haptic from ",
					base.transform.parent.name,
					" out ",
					other.gameObject.name,
					" ",
					base.transform.parent.name
				}));
				MMVibrationManager.Haptic(this.hapticType, false, false, this);
			}
		}

		[SerializeField]
		[Space]
		private HapticTypes hapticType;

		[SerializeField]
		private bool isNeedDebug;
	}
}
