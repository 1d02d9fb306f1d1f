using UnityEngine;

public class StageParam : MonoBehaviour {

	public int[] ClearNum;
	public float TimeLimit;
	public float CamPosZ;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public int GetClearNum(int index) {
		return ClearNum [index];
	}

	public float GetCameraPos() {
		return CamPosZ;
	}

	public float GetTimeLimit() {
		return TimeLimit;
	}

}
