/// <summary>
/// NONE comes first, so a DifficultyManager left at its default has chosen nothing.
/// </summary>
public enum Difficulty
{
	NONE,
	EASY,
	MEDIUM,
	HARD
}
