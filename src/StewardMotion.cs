/*
 * Gives the object a pop-in scale animation. It starts 0.15 below its initial x and y scale and
 * grows by a per-frame offset. Past 0.7 seconds of game time, it overshoots and rebounds with
 * offsets shrinking as time passes, until it snaps back to the initial scale.
 */
using UnityEngine;

public class StewardMotion : MonoBehaviour {
	private float offset;
	private float angle;
	private Vector3 scale;
	private Vector3 initScale;

	// Use this for initialization
	void Start () {
		angle = 0.7f;
		offset = 0.01f;
		scale = transform.localScale;
		initScale = transform.localScale;
		scale.x -= 0.15f;
		scale.y -= 0.15f;
	}

	// Update is called once per frame
	void Update () {
		if (scale.x > initScale.x + 0.03f) {
						if (Time.time > 0.7f) {
								if (Time.time > 1.0) {
										offset = -0.002f / Mathf.Pow (Time.time, 2);
								} else {
										offset = -0.002f / Time.time;
								}
						}
		}

		else if (scale.x < initScale.x - 0.03 && Time.time > 0.7f) {
						if (Time.time > 1.0) {
								offset = 0.01f / Mathf.Pow (Time.time, 2);
						} else {
								offset = 0.01f / Time.time;
						}
		}


		if (Mathf.Abs (scale.x - initScale.x) < 0.008 && Mathf.Abs (offset) < 0.004) {
			scale = initScale;
		} else {
			scale.x += offset;
			scale.y += offset;
		}

		transform.localScale = scale;
	}
}
