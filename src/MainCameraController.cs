/*
 * Each frame, once the stage has started and the game is not paused, advances MainCamera's cycle:
 * it calls CheckWaitingStatus while the status is "Wait" and MoveToNextStage while it is "Moving".
 */
using UnityEngine;

public class MainCameraController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Both objects are looked up by name every frame, so neither may be renamed.
        Stage Stage = GameObject.Find("Stage").GetComponent<Stage>();
        MainCamera MainCamera = GameObject.Find("MainCamera").GetComponent<MainCamera>();

        if (Stage.isGameStarted() && !GameController.Pause)
        {
            switch (MainCamera.Status())
            {
                case "Wait":
                    MainCamera.CheckWaitingStatus();
                    
                    break;
                case "Moving":
                    MainCamera.MoveToNextStage();

                    break;
                default:
                    break;
            }
        }
    }
}
