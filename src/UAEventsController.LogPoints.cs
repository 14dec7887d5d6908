using System;
using UnityEngine;

// The second part of UAEventsController: the points at which the summaries count sessions, levels and
// watched ads (in the first days after the first launch), and the Unity messages that reach it.
public partial class UAEventsController
{
    public UAEventsController()
    {
        m_logSessionsDays = 3;
        m_sessionsForLog = new[] { 1, 3, 5 };
        m_setsForLog = new[] { 1, 5, 10, 20, 50 };
        m_watchAdsForLog = new[] { 1, 5, 10, 20 };
        m_currentLogSessionTime = Time.time;
        UnityMessages.Create(this);
    }

    // The highest point the logged count has reached (0 below the first one), while the first days last.
    private int GetLogPoint(int days, int[] points, int logged)
    {
        if ((DateTime.Now - Data.m_firstLaunch).TotalDays >= days)
            return 0;
        return Array.FindLast(points, point => point <= logged);
    }

    // Unity sends the application's pause only to components: this hidden one passes it on (the container
    // disposes the controller at quit).
    private class UnityMessages : MonoBehaviour
    {
        private UAEventsController m_controller;

        public static void Create(UAEventsController controller)
        {
            var messages = new GameObject(nameof(UAEventsController)).AddComponent<UnityMessages>();
            DontDestroyOnLoad(messages.gameObject);
            messages.m_controller = controller;
        }

        private void OnApplicationPause(bool pauseStatus) => m_controller.OnApplicationPause(pauseStatus);
    }
}
