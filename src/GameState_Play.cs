/*
 * Entering play starts the game on the scene object named Stage, which must exist with a Stage
 * component or the lookup fails with a null reference.
 */
using UnityEngine;

public class GameState_Play : State<GameController> {
	
	public override void OnEnter(){

        GameObject _StageObject = GameObject.Find("Stage");
        Stage _Stage = _StageObject.GetComponent<Stage>();
        _Stage.StartGame();
	}
	
	public override void OnExit(){
	}

    void OnGUI() {
    }

    void Update() {
	}
}
