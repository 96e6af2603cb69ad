/// <summary>
/// Serializable enum naming three alternative input modes.
/// </summary>
[System.Serializable]
public enum InputType
{
	Float,
	Fixed,
	Swipe,
}
