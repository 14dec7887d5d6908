/*
 * On Awake, activates one visual root picked at random, hides the others, and gives this object a
 * random whole-degree Z rotation. It also shifts the chosen root by random amounts along its local
 * Y and Z axes.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomVisualRoot : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> m_visualRoots;

    public Vector2 m_xOffset = new Vector2(-0.1f, 0.1f);
    public Vector2 m_zOffset = new Vector2(-0.1f, 0.1f);

    private void Awake()
    {
        // The integer overload excludes the upper bound, so the index runs from 0 to Count-1. The
        // list must contain at least one entry, and the chosen entry must not be null, because
        // RandomizePositionOffset indexes it directly.
        int rootIndex = Random.Range(0, m_visualRoots.Count);

        SetRandomRoot(rootIndex);
        SetRandomRotation();
        RandomizePositionOffset(rootIndex);
    }

    private void SetRandomRoot(int rootIndex)
    {
        for (int i = 0; i < m_visualRoots.Count; i++)
        {
            GameObject root = m_visualRoots[i];

            if (root == null)
                continue;

            root.SetActive(rootIndex == i);
        }
    }

    private void SetRandomRotation()
    {
        // The integer overload gives whole degrees from 0 to 359. X and Y rotation are reset to 0.
        float rotationZ = Random.Range(0, 360);
        transform.eulerAngles = new Vector3(0, 0, rotationZ);

        // A collider on this object is switched on after the rotation is applied.
        if (transform.TryGetComponent(out Collider collider))
            collider.enabled = true;
    }

    private void RandomizePositionOffset(int rootIndex)
    {
        // A range left at zero skips that axis. Note that the m_xOffset range moves the root along
        // its local Y axis. With the default range of -0.1 to 0.1, the shift is at most 0.1 units
        // either way.
        if (m_xOffset != Vector2.zero)
        {
            float randomOffset = Random.Range(m_xOffset.x, m_xOffset.y);
            m_visualRoots[rootIndex].transform.localPosition += new Vector3(0, randomOffset, 0);
        }

        if (m_zOffset != Vector2.zero)
        {
            float randomOffset = Random.Range(m_zOffset.x, m_zOffset.y);
            m_visualRoots[rootIndex].transform.localPosition += new Vector3(0, 0, randomOffset);
        }
    }
}
