/*
 * Moves a rigidbody's transform in the X/Y plane by joystick input on every physics step.
 */
using UnityEngine;
   
public class JoystickPlayerExample : MonoBehaviour  
{
    public float speed;
    public VariableJoystick variableJoystick;
    public Rigidbody rb;

    public void FixedUpdate()
    {
        // The target is the current position plus input times speed, with Z unchanged. Because the
        // max step of 100 is rarely limiting, the move is immediate. The step is not scaled by
        // time, so input 0.5 at speed 2 moves 1 unit per fixed step.
        rb.transform.position = Vector3.MoveTowards(transform.position, new Vector3(variableJoystick.Horizontal * speed + transform.position.x, variableJoystick.Vertical * speed + transform.position.y, transform.position.z), 100f);

    }
}
