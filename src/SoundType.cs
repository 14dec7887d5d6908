/*
 * Sounds of the level props (doors, keys, wall cannons), played by name through
 * IAudioManager.PlaySound.
 */
public enum SoundType
{
	DoorOpen,
	KeyPickup,
	CannonShoot
}
