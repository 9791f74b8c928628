/*
 * Marks which difficulties a GameObject appears in. AppearsIn answers for each difficulty, all
 * three flags default to true, and NONE or any other value returns false.
 */
using UnityEngine;

public class DifficultySelector : MonoBehaviour
{
	[Header("Select what difficulties this appears in:")]
	[SerializeField]
	bool hard = true;

	[SerializeField]
	bool medium = true;

	[SerializeField]
	bool easy = true;

	public bool AppearsIn(Difficulty difficulty)
	{
		switch(difficulty)
		{
			case Difficulty.EASY:
				return easy;
			case Difficulty.MEDIUM:
				return medium;
			case Difficulty.HARD:
				return hard;
			default:
			return false;
		}
	}
}
