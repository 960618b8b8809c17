/// <summary>
/// Serializable enum of five position values that Unity can store in fields.
/// </summary>
[System.Serializable]
public enum CarPosition
{
	Right,
	Left,
	CenterRight,
	CenterLeft,
	Normal
}
