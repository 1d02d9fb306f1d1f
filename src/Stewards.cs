/*
 * Steward states sent to StewardGoAwayController.SetStatus as numbers.
 */
public static class Stewards
{
	public enum StewardState
	{
		TALK = 0,	// 話しかけられて揺れる
	}
}
