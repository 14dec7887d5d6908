// Stand-in for the Joystick Pack's Joystick (the pack's other files are in this folder), the base of the
// project's VariableJoystick: the finger's offset from the joystick's centre, as a vector of length at
// most 1, limited to the axes the AxisOptions allow. There is no touch screen: the start
// program holds the active joysticks (`joystick X Y`) and lets them go (`release`) through Hold/Let go.
using System.Collections.Generic;
using UnityEngine;

public class Joystick : MonoBehaviour
{
    private static readonly List<Joystick> s_active = new List<Joystick>();

    [SerializeField] private AxisOptions axisOptions = AxisOptions.Both;

    private Vector2 m_input = Vector2.zero;
    private bool m_pressed;

    public float Horizontal => m_input.x;
    public float Vertical => m_input.y;
    public Vector2 Direction => new Vector2(Horizontal, Vertical);
    public AxisOptions AxisOptions { get => axisOptions; set => axisOptions = value; }
    protected bool IsPressed => m_pressed;

    // The finger on every active joystick, held in this direction; returns how many took it.
    public static int HoldAll(Vector2 direction)
    {
        var joysticks = s_active.FindAll(j => j.isActiveAndEnabled && j.CanPress);
        foreach (var joystick in joysticks)
            joystick.Hold(direction);
        return joysticks.Count;
    }

    public static int ReleaseAll()
    {
        var joysticks = s_active.FindAll(j => j.m_pressed);
        foreach (var joystick in joysticks)
            joystick.Release();
        return joysticks.Count;
    }

    protected virtual bool CanPress => true;

    public void Hold(Vector2 direction)
    {
        if (direction.magnitude > 1f)
            direction = direction.normalized;
        m_input = new Vector2(axisOptions == AxisOptions.Vertical ? 0f : direction.x, axisOptions == AxisOptions.Horizontal ? 0f : direction.y);
        bool first = !m_pressed;
        m_pressed = true;
        if (first)
            OnPress();
    }

    public void Release()
    {
        if (!m_pressed)
            return;
        m_pressed = false;
        m_input = Vector2.zero;
        OnRelease();
    }

    protected virtual void OnPress() { }
    protected virtual void OnRelease() { }

    protected virtual void OnEnable() => s_active.Add(this);

    protected virtual void OnDisable()
    {
        s_active.Remove(this);
        Release();
    }
}
