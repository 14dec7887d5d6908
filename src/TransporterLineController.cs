/*
 * Acts as a trigger zone for character and movable-object movement controllers. Any such
 * controller found on a parent of an entering collider gets this line registered, and it is
 * unregistered on exit. Those controllers can read MoveSpeedVector, which is the direction toward
 * m_directionPoint scaled by m_speed.
 */
using Content.Scripts.BaseCharacters;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using UnityEngine;

public class TransporterLineController : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem m_arrowsParticles;

	[SerializeField]
	private BoxCollider m_collider;

	[SerializeField]
	private Transform m_maskHandler;

	[SerializeField]
	private Transform m_directionPoint;

	[SerializeField]
	private bool m_validate;

	[Header("либо добавить эти объекты на нужный префаб")]
	[SerializeField]
	private GameObject[] m_lineParts;

	[Space]
	[SerializeField]
	[Range(0f, 20f)]
	private int m_lineLength;

	[SerializeField]
	[Range(0f, 20f)]
	private float m_speed;

	[SerializeField]
	private float m_startLineSpeed;

	[SerializeField]
	private float m_lifetimeRatio;

	private Vector3 m_colliderPartSize;

	public bool IsEnabled => enabled;

	/// <summary>
	/// Because the vector is normalized, MoveSpeedVector's length equals m_speed. A direction point
	/// at this transform's position gives a zero vector.
	/// </summary>
	public Vector3 VectorDirection => (m_directionPoint.position - transform.position).normalized;

	public Vector3 MoveSpeedVector
	{
		get
		{
			return VectorDirection * m_speed;
		}
	}

	private void OnValidate()
	{
	}

	private void UpdateCollider()
	{
	}

	private void UpdateParticlesLifetime(int partsCount)
	{
	}

	private void UpdateLineSpeed()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		// Both lookups always run, so an object carrying both controllers registers this line with
		// each of them.
		other.GetComponentInParent<CharacterMovementController>()?.AddTransporterLine(this);
		other.GetComponentInParent<MovableObjectMovementController>()?.AddTransporterLine(this);
	}

	private void OnTriggerExit(Collider other)
	{
		other.GetComponentInParent<CharacterMovementController>()?.RemoveTransporterLine(this);
		other.GetComponentInParent<MovableObjectMovementController>()?.RemoveTransporterLine(this);
	}
}
