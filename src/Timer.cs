/*
 * Runs the countdown as a string state machine driven by TimerController. "Wait" counts down.
 * "TimeOver" starts the Princess kick and waits for the Steward to fly or transition. "Reset"
 * waits for a call to Reset, which reloads the stage limit and enters "Transition". "Transition"
 * returns to "Wait" once the camera is idle. TimeToImage shows whole seconds and tenths with
 * number sprites.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	public float InitialTimeLimit;
	public Sprite[] Numbers;
	public Sprite[] BigNumbers;
	public Sprite[] SmallNumbers;
	public static bool AgainFlag = false;
	private Sprite[] NumberImages;
	private float Limit;
	private bool timeOver;
	private string CurrentStatus;
	private Princess Princess;
	
	// Use this for initialization
	void Start () {
		CurrentStatus = "Wait";
		Limit = InitialTimeLimit;
		Princess = GameObject.Find ("Princess").GetComponent <Princess> ();
	}
	
	public string Status(){
		return CurrentStatus;
	}

	public void SetTimeOver()
	{
		Limit = 0;
	}

	public void SetStatus(string state)
	{
		CurrentStatus = state;
	}

	public void ForcedTimeOver()
	{
		Limit = 0;
		CurrentStatus = "TimeOver";
	}

	// タイマーが 0 になったかを判定。状態を TimeOver へ遷移。
	public void CheckLimitStatus(){
		// The check runs after decrementing, so Limit briefly goes below zero before it is clamped
		// to 0.
		if(Limit < 0){
			Limit = 0;
			Princess.StartKick();
			CurrentStatus = "TimeOver";
		}
	}
	
	// このステート移行は演出のために必要
	public void CheckStewardStatus(){
		Princess.StopKick ();
		Steward ObjSteward = GameObject.Find("Steward").GetComponent<Steward>();
		if (ObjSteward.Status() == "Fly" || ObjSteward.Status() == "Transition"){
			CurrentStatus = "Reset";
		}
	}
	
	public void Reset(){
		Param ObjParam = GameObject.Find ("Param").GetComponent<Param> ();
		Stage ObjStage = GameObject.Find ("Stage").GetComponent <Stage> ();
		// Stages beyond STAGE_UNIT take their limit from the StageConstructer rather than Param's
		// table.
		if (ObjStage.GetStageNum () > Stage.STAGE_UNIT) {
			StageConstructer StageConstructer = GameObject.Find ("StageConstructer").GetComponent<StageConstructer>();
			Limit = StageConstructer.GetTimeLimit ();
		} else {
			Limit = ObjParam.GetTimeLimit ();
		}
		CurrentStatus = "Transition";
	}
	
	public void CheckTransitionStatus(){
		MainCamera ObjCamera = GameObject.Find ("MainCamera").GetComponent<MainCamera>();
		if (ObjCamera.Status () == "Wait") {
			CurrentStatus = "Wait";
		}
	}
	
	
	public void DecrementTime(){
		Limit -= Time.deltaTime;
	}
	
	public float GetTimeLeft(){
		return Limit;
	}
	
	public void TimeToImage(){
		NumberImages = new Sprite[2];
		float Left = Mathf.Floor (Limit);
		// Right is the tenths digit: Limit 7.38 gives Left 7 and Right 3.8, truncated to sprite 3.
		// BigNumbers needs one sprite per whole second.
		float Right = Limit * 10 - Mathf.Floor(Limit) * 10;
		
		GameObject.Find("LeftNum").GetComponent<SpriteRenderer>().sprite 
			= BigNumbers [(int)Mathf.Floor(Left)];
		GameObject.Find("RightNum").GetComponent<SpriteRenderer>().sprite 
			= SmallNumbers [(int)Right];
		
	}
	
	public void StopTimer(){
		// An empty status matches no case in TimerController, so the timer freezes until
		// StartTimer.
		CurrentStatus = "";
	}
	
	public void StartTimer(){
		CurrentStatus = "Wait";
	}

	public void AgainStartTimer()
	{
		CurrentStatus = "Wait";
		AgainFlag = true;
	}

	public void Initialize()
	{
		Limit = InitialTimeLimit;
		CurrentStatus = "Wait";

		GameObject TimerObjects = GameObject.Find("TimerObjects");

		Vector3 Vec = TimerObjects.transform.position;
		Vec.z = 0;
		TimerObjects.transform.position = Vec;
	}
}
