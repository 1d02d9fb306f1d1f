/*
 * Called by an EX2D_Button when it is released over itself.
 */
public delegate void OnButtonPressedDelegate(EX2D_Button button);
