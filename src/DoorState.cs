/// <summary>
/// Door states: left, right, or both left and right.
/// </summary>
public enum DoorState {
	Left,
	Right,
	LeftRight
}
