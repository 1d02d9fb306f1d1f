/*
 * Each frame while a game runs and is not paused, advances the Timer state machine. In "Wait" the
 * digits are drawn before decrementing, so the display lags one frame. "Reset" does nothing here.
 */
using UnityEngine;

public class TimerController : MonoBehaviour {
	
	
	// Update is called once per frame
	void Update () {
		
		Stage ObjStage = GameObject.Find ("Stage").GetComponent<Stage>();
		Timer objTimer = GameObject.Find("Timer").GetComponent<Timer>();
		if(ObjStage.isGameStarted () && !GameController.Pause)
		{
			switch(objTimer.Status()){
			case "Wait":
				objTimer.TimeToImage();
				objTimer.DecrementTime();
				objTimer.CheckLimitStatus();
				break;
			case "TimeOver":
				objTimer.CheckStewardStatus();
				break;
			case "Reset":
				break;
			case "Transition":
				objTimer.CheckTransitionStatus();
				break;
			}
		}
	}
	
}
