/*
 * Holds per-stage clear counts and time limits, indexed by stage number minus one.
 */
using UnityEngine;

public class Param : MonoBehaviour {

	public int[] clearNum;
	public int[] TimeLimit;

	public int[] StageChangeTiming;
	
	// 準備
	void Start () {
	}
	
	// 毎フレーム
	void Update () {
	}
	
	public int GetStageSize(){
		return clearNum.Length;
	}
	
	public int GetClearNum(){
		Stage ObjStage = GameObject.Find ("Stage").GetComponent<Stage>();
		int StageNum = ObjStage.GetStageNum();
		// Stages below STAGE_UNIT read clearNum. STAGE_UNIT itself, and each later multiple of it,
		// returns a fixed 3. Every other stage asks the StageConstructer.
		if (StageNum < Stage.STAGE_UNIT) {
			return clearNum [ ObjStage.GetStageNum () - 1 ];
		}else if((StageNum - Stage.STAGE_UNIT) % Stage.STAGE_UNIT == 0 && StageNum >= Stage.STAGE_UNIT){
			return 3;
		}else{
			StageConstructer StageConstructer = GameObject.Find ("StageConstructer").GetComponent<StageConstructer>();
			return StageConstructer.GetClearNum ();
		}
	}
	
	public void SetClearNum(int index, int Value){
		clearNum[index] = Value;
	}
	
	public int GetTimeLimit(){
		Stage ObjStage = GameObject.Find ("Stage").GetComponent<Stage>();
		return TimeLimit[ObjStage.GetStageNum()-1];
	}
	
}
