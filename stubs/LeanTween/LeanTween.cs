// Stand-in for LeanTween: delayed calls that run on the player loop after their delay in game time, and
// cancelAll.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LTDescr
{
    internal float m_time;
    internal Action m_action;
}

public static class LeanTween
{
    private static readonly List<LTDescr> s_calls = new List<LTDescr>();

    static LeanTween() => PlayerLoop.Resetting += s_calls.Clear;

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        PlayerLoop.Updated -= Run;
        PlayerLoop.Updated += Run;
        var call = new LTDescr { m_time = Time.time + delayTime, m_action = callback };
        s_calls.Add(call);
        return call;
    }

    public static void cancelAll() => s_calls.Clear();

    private static void Run()
    {
        foreach (var call in s_calls.Where(c => c.m_time <= Time.time).ToList())
        {
            s_calls.Remove(call);
            call.m_action?.Invoke();
        }
    }
}
