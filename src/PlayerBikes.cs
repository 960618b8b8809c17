/// <summary>
/// Serializable enum naming three bike choices for Unity-saved fields.
/// </summary>
[System.Serializable]
public enum PlayerBikes
{
	GANGBIKE,
	SUPERBIKE,
	DIRTBIKE
}
