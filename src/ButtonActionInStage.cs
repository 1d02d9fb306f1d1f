/*
 * A MonoBehaviour with empty Start and Update; attaching it has no effect.
 */
using UnityEngine;

public class ButtonActionInStage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
