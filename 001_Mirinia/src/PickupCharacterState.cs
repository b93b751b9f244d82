/// <summary>
/// Repeats CharacterState's five names as a separate type, with no implicit conversion.
/// </summary>
public enum PickupCharacterState
{
	Idle,
	Walking,
	Trotting,
	Running,
	Jumping
}
