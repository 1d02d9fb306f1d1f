/*
 * While a game runs, polls the Life status each frame: "Wait" checks for zero lives, and
 * "GameOver" calls Life.GameOver on every such frame.
 */
using UnityEngine;

public class LifeController : MonoBehaviour {
	
	void Start () {
	}

	void Update () {

		Life objLife = GameObject.Find("Life").GetComponent<Life>();
		Stage objStage = GameObject.Find ("Stage").GetComponent<Stage>();

		if (objStage.isGameStarted ())
		{
			switch(objLife.Status())
			{
			case "Wait":
				objLife.isAlive();
				break;

			case "GameOver":
				objLife.GameOver();
				break;
			}
		}
	}

	void OnGUI () {
	
	}
}
