/*
 * Adds a one-time yaw offset between -15 and 15 degrees when the object starts.
 */
using UnityEngine;

public class PingPongObject : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_moveValue;
    [SerializeField]
    private float m_floatSpeed = 1;

    private Vector3 m_startPos;

    private void Start()
    {
        // PingPong folds time into the range 0 to 1. With Time.time at 1.5 and speed 1, t is 0.5
        // and the offset is 0 degrees; at t 0.25 it is -7.5 degrees.
        float t = Mathf.PingPong(Time.time * m_floatSpeed, 1);
        transform.localEulerAngles += Vector3.Lerp(new Vector3(0, -15, 0), new Vector3(0, 15, 0), t);
    }
}
