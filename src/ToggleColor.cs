/// <summary>
/// Blue is 0 and Orange 1, as CarToggleHandler's switch counts on.
/// </summary>
public enum ToggleColor
{
	Blue,
	Orange
}
