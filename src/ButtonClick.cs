/*
 * Keeps a restart button on screen only while no game runs: each frame it snaps to x = 240 once
 * the stage reports a started game, otherwise back to its start position, and ClickRestart starts
 * the game.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {

	private Vector3 origin;
	private Vector3 hidden;

	// Use this for initialization
	void Start () {
		origin = transform.position;
		hidden = origin;
		hidden.x = 240.0f;
	}
	
	// Update is called once per frame
	void Update () {

		Stage Stage = GameObject.Find ("Stage").GetComponent<Stage>();
		if (Stage.isGameStarted())
		{
			transform.position = hidden; 
		}
		else
		{
			transform.position = origin;
		}

	}

	void ClickRestart()
	{
		Stage Stage = GameObject.Find ("Stage").GetComponent<Stage>();
		Stage.StartGame();
	}
}
