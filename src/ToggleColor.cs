/// <summary>
/// Blue is 0 and Orange 1, the values scenes store.
/// </summary>
public enum ToggleColor
{
	Blue,
	Orange
}
