/*
 * Holds the tutorial sprites assigned in the inspector and hands them out through getters;
 * GetMessage indexes the Messages array directly.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	public Sprite[] Messages;
	public Sprite Balloon, Hint, Arrow, Empty, HintText;

	public Sprite GetMessage(int num) {
		return Messages[num];
	}

	public Sprite GetBalloon() {
		return Balloon;
	}

	public Sprite GetHint() {
		return Hint;
	}

	public Sprite GetArrow() {
		return Arrow;
	}

	public Sprite GetEmpty() {
		return Empty;
	}

	public Sprite GetHintText() {
		return HintText;
	}


}
