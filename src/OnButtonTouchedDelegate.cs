/*
 * Called by an EX2D_Button when a touch begins or moves on it.
 */
public delegate void OnButtonTouchedDelegate(EX2D_Button button);
