/*
 * Indexes into SoundManager.SE for the sound effects named in code.
 */
public static class Sounds
{
	public const int GirlWalking = 4;	// お姫様の歩く音
}
