/*
 * Spins a target transform by eulerAnglesSpeed degrees per second while rotation is enabled, and
 * rotation is off until SetRotatableState(true) is called. In m_ignoreGlobalRotation mode, the
 * component keeps its own running angle total instead of reading localEulerAngles back each frame.
 */
using UnityEngine;
using DG.Tweening;

public class RotatableObject : MonoBehaviour
{
    [SerializeField]
    private Transform target;
    [SerializeField]
    private Vector3 eulerAnglesSpeed;

    [SerializeField]
    private bool m_ignoreGlobalRotation;
    
    private bool m_rotate;
    private Vector3 m_localRotation;

    public void SetRotatableState(bool state)
    {
        m_rotate = state;

        if (state)
        {
            // Takes a snapshot of the current angles so that the accumulating mode continues from
            // where the target is now.
            m_localRotation = target.localEulerAngles;
        }
    }

    private void Update()
    {
        if (!m_rotate)
            return;

        // Adding to the stored Vector3 avoids feeding back the angles Unity derives from the
        // rotation, which can come back expressed differently. For example, a speed of (0, 90, 0)
        // for 0.5 s adds 45 degrees of yaw.
        if (m_ignoreGlobalRotation)
        {
            m_localRotation += eulerAnglesSpeed * Time.deltaTime;
            target.localEulerAngles = m_localRotation;
        }
        else
        { 
            target.transform.localEulerAngles += eulerAnglesSpeed * Time.deltaTime; 
        }
    }

    /// <summary>
    /// OnValidate runs in the editor when values load or change. With the flag set, it enables
    /// rotation and resamples the target's angles, so target must be assigned.
    /// </summary>
    private void OnValidate()
    {
        if (m_ignoreGlobalRotation)
        {
            m_rotate = true;
            SetRotatableState(true);
        }
    }
}
