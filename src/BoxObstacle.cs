/*
 * Trigger component that logs and raises OnBoxesPush whenever any collider enters it.
 */
using System;
using TMPro;
using UnityEngine;

public class BoxObstacle : MonoBehaviour
{
    /// <summary>
    /// The empty delegate keeps the event non-null with no subscribers.
    /// </summary>
    public event Action OnBoxesPush = delegate { };

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("OnTriggerEnter");
        OnBoxesPush?.Invoke();
    }
}
