/// <summary>
/// Five character movement states; Idle is zero, the default value.
/// </summary>
public enum CharacterState
{
	Idle,
	Walking,
	Trotting,
	Running,
	Jumping
}
