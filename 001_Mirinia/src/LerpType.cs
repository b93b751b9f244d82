/// <summary>
/// Selects which transform property a lerp affects: position, rotation or scale.
/// </summary>
public enum LerpType
{
	POSITION,
	ROTATION,
	SCALE
}
