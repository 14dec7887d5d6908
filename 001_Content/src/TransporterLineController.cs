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

	public Vector3 MoveVector
	{
		get
		{
			return Vector3.zero;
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
	}

	private void OnTriggerExit(Collider other)
	{
	}
}
