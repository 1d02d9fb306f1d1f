/*
 * Runs the stage state machine each frame: it first runs the tutorial step when Save.playTutorial
 * is set. Then, if the game has started and is unpaused, Wait sets the current and next stages,
 * Next advances, and Transition and ChangeStage share the move-and-check steps.
 */
using UnityEngine;

public class StageController : State<GameController> {
	public static bool isTitle = true;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(GameObject.Find("SaveParam"));
	}
	
	// Update is called once per frame
	void Update () {
		Stage Stage = GameObject.Find ("Stage").GetComponent <Stage>();
		if (Save.playTutorial) {
			Stage.Tutorial();
		}

		if (Stage.isGameStarted () && !GameController.Pause) {
			switch (Stage.Status ()) {
			case "Wait":
				Stage.SetCurrentStage();
				Stage.SetNextStage ();
				Stage.CheckWaitingStatus ();
				Stage.SetVisible ();
				break;
			case "Next":
				Stage.GoNextStage ();
				Stage.SetVisible ();
				break;
			case "Transition":
				Stage.MoveForChageStage();
				Stage.CheckTransitionStatus();
				Stage.CheckOverStage();
				break;
			case "ChangeStage":
				Stage.MoveForChageStage();
				Stage.CheckTransitionStatus();
				Stage.CheckOverStage();
				break;
			}
		}
	}
}
