public enum DoorState {
	Locked,
	Unlocked
}
