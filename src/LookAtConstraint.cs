/*
 * Each LateUpdate, while m_uiFacingCamera is set, turns this object about the vertical axis so
 * that it faces the main camera, or faces away from it when m_invertDirection is set.
 */
using UnityEngine;

public class LookAtConstraint : MonoBehaviour
{
    [SerializeField]
    private bool m_uiFacingCamera;
    [SerializeField]
    private bool m_invertDirection;

    private Camera m_camera;

    private void Awake()
    {
        // The main camera is cached once, so it must exist when Awake runs, and a camera that
        // later replaces it is not tracked.
        m_camera = Camera.main;
    }

    private void LateUpdate()
    {
        if (m_uiFacingCamera)
        {
            Vector3 lookPosition = m_camera.transform.position;
            Vector3 direction = m_invertDirection ? (transform.position - lookPosition) : (lookPosition - transform.position);

            var lookRotation = Quaternion.LookRotation(direction, Vector3.up);
            // The pitch is zeroed, so the object only yaws toward the camera and stays upright
            // even when the camera is above or below it.
            lookRotation.eulerAngles = new Vector3(0, lookRotation.eulerAngles.y, lookRotation.eulerAngles.z);
            transform.rotation = lookRotation;
        }
    }
}
