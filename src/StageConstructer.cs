/*
 * Instantiates stage prefabs to the right of the current stage, renames their stage children to
 * consecutive stage names, and records clear counts, camera positions and time limits in arrays
 * that Start sizes from Stage.STAGE_UNIT. MakeStage places one named prefab, while MakeStageRandom
 * places three prefabs drawn from a difficulty pool chosen by the stage count. A shared
 * CurrentIndex selects which entry GetClearNum, GetCamPos and GetTimeLimit return. Each recording
 * call resets it to zero, and IncrementIndex advances it, so reads belong after generation,
 * stepping once per stage.
 */
using UnityEngine;

public class StageConstructer : MonoBehaviour {
	Stage Stage;
	Param Param;
	StageParam StageParam;
	GameObject ShortFar;
	/// <summary>
	/// World position of the last renamed child; zero means none yet, so the first child of a batch
	/// is never repositioned.
	/// </summary>
	Vector3 PreviousPos = new Vector3 (0, 0, 0);
	float CurrentCamZPos;
	float CurrentTimeLimit;
	int CurrentIndex;
	/// <summary>
	/// Filled five slots per pattern: pattern p occupies indices p*5 through p*5+4.
	/// </summary>
	int[] ClearNumber;
	float[] CameraPos;
	float[] TimeLimit;

	public GameObject FirstPrefab;
	public GameObject ShortFarPrefab;
	public GameObject RappidPrefab;
	public GameObject RappidFarPrefab;

	// ランダム出現用プレハブ
	public GameObject[] RappidFarRandomPrefabs;
	public GameObject[] EasyModePrefabs;
	public GameObject[] MiddleModePrefabs;
	public GameObject[] HardModePrefabs;
	/// <summary>
	/// Pool chosen in MakeStageRandom from the easy, middle or hard arrays.
	/// </summary>
	GameObject[] RandomPrefabs;

	// Use this for initialization
	void Start () {
		Stage = GameObject.Find("Stage").GetComponent<Stage>();
		Param = GameObject.Find("Param").GetComponent<Param>();
		ShortFar = GameObject.Find("ShortFar");
		ClearNumber = new int[Stage.STAGE_UNIT];
		CameraPos = new float[Stage.STAGE_UNIT];
		TimeLimit = new float[Stage.STAGE_UNIT];
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void MakeFirst () {
		Transform Next = GameObject.Find ("StageRoot").transform;
		GameObject AddStage = (GameObject)Instantiate (FirstPrefab, Next.position, Quaternion.identity);
		AddStage.transform.parent = Next;
	}

	// (ステージタイプを渡して) 生成
	public void MakeStage(string StageType) {
		// Numbering continues after the current stage count, so with 4 stages the first renamed
		// child becomes stage5.
		int StageNum = Stage.GetStageNum () + 1;
		Vector3 NextPos = Stage.GetCurrentStage ().transform.position;		//最終ステージの位置を取得
		NextPos.x += 8.2f;		//次の位置を算出
		GameObject StagePrefab = SelectStage (StageType);
		GameObject UsingStage = (GameObject)Instantiate (StagePrefab, NextPos, Quaternion.identity);

		SetClearNum(UsingStage);

		Transform[] child = UsingStage.GetComponentsInChildren<Transform> ();
		PreviousPos = new Vector3 (0, 0, 0);
		int j = 0;
		foreach (Transform trans in child) {
			j++;
			// Only children whose name contains Pattern are treated as pattern roots; their own
			// subtree is then scanned for stage children.
			if (trans.gameObject.name.Contains ("Pattern")) {
				Transform[] PatternChild = trans.GetComponentsInChildren<Transform>();
				StageParam = trans.gameObject.GetComponent<StageParam>();
				CurrentCamZPos = StageParam.CamPosZ;
				CurrentTimeLimit = StageParam.TimeLimit;
				int StageOfPattern = 1;
				foreach (Transform PatternTrans in PatternChild) {
					// Children whose names contain Up or Pattern are skipped; every other
					// descendant counts as one stage and is renamed.
					if (!PatternTrans.gameObject.name.Contains ("Up") && !PatternTrans.gameObject.name.Contains ("Pattern")) {
						// When a previous child exists and this child is named 1, a new pattern
						// begins, so the whole pattern root is moved to 8.6 units past the
						// previous child's x.
						if (PreviousPos.magnitude > 0) {
							if (PatternTrans.gameObject.name == "1") {
								PreviousPos.x += 8.6f;
								trans.transform.position = PreviousPos;
							}
						}
						// Read after the possible move, so it records the child's shifted world
						// position.
						PreviousPos = PatternTrans.position;
						PatternTrans.gameObject.name = "stage" + StageNum;
						StageOfPattern++;
						StageNum++;
					}
				}
			}
		}
	}

	// ランダムステージ生成
	public void MakeStageRandom() {
		int StageNum = Stage.GetStageNum () + 1;
		Vector3 NextPos = Stage.GetCurrentStage ().transform.position;
		NextPos.x += 8.2f;
		PreviousPos = new Vector3 (0, 0, 0);

		////////////////////////////////////////////
		///////選んだモードによって生成するプレハブを決める
		///////////////////////////////////////////
		//各プレハブを出現させる場所
		Vector3 pos = Stage.GetCurrentStage ().transform.position;
		// The pool depends on stage count: below 2×STAGE_UNIT is easy, from 2× up to 3× is middle,
		// and anything higher is hard. For example, with a STAGE_UNIT of 5, a count of 12 selects
		// the middle pool.
		if (Stage.GetStageNum () < Stage.STAGE_UNIT * 2) {
			RandomPrefabs = EasyModePrefabs;
		} else if (Stage.GetStageNum () >= Stage.STAGE_UNIT * 2 && Stage.GetStageNum () < Stage.STAGE_UNIT * 3) {
			RandomPrefabs = MiddleModePrefabs;
		} else if (Stage.GetStageNum () >= Stage.STAGE_UNIT * 3) {
			RandomPrefabs = HardModePrefabs;
		}
		// Three prefabs are drawn, and j selects the five-slot block each one records into, so the
		// arrays need room for 15 entries.
		for(int j = 0; j < 3; j++) {
				// All three are instantiated at the same NextPos, and later ones may be shifted by
				// the rename loop below.
				GameObject StagePrefab = RandomPrefabs[Random.Range (0, RandomPrefabs.Length)];
				GameObject UsingStage = (GameObject)Instantiate (StagePrefab, NextPos, Quaternion.identity);

				SetClearNumForRandom(UsingStage ,j);
				SetCameraPosForRandom(UsingStage ,j);
				SetTimeLimitForRandom(UsingStage ,j);

				Transform[] child = UsingStage.GetComponentsInChildren<Transform> ();
				// Unlike MakeStage, the StageParam here is read from the prefab root rather than
				// from a Pattern child.
				StageParam = UsingStage.gameObject.GetComponent<StageParam>();
				CurrentCamZPos = StageParam.CamPosZ;
				CurrentTimeLimit = StageParam.TimeLimit;
				int StageOfPattern = 1;
				foreach (Transform trans in child) {
					if (!trans.gameObject.name.Contains ("Up") && !trans.gameObject.name.Contains ("Pattern")) {
						if (PreviousPos.magnitude > 0) {
							if (trans.gameObject.name == "1") {
								PreviousPos.x += 8.6f;
								UsingStage.transform.position = PreviousPos;
							}
						}
						PreviousPos = trans.position;
						trans.gameObject.name = "stage" + StageNum;
						StageOfPattern++;
						StageNum++;
					}
				}

		}
	}

	//すべてのステージのクリア条件数を記録
	void SetClearNum(GameObject UsingStage) {
		// Each Pattern child fills five consecutive slots in scan order: slots 0 to 3 come from
		// its StageParam, and slot 4 is fixed.
		CurrentIndex = 0;
		int PatternNum = 0;
		Transform[] PatternChild = UsingStage.GetComponentsInChildren<Transform>();
		foreach(Transform Pattern in PatternChild) {
			if(Pattern.gameObject.name.Contains("Pattern")) {
				for(int i = 0; i < 5; i++){
					if(i == 4) {
						ClearNumber[PatternNum] = 3;		//レアが出題された場合も必ずひらがなとカタカナが出題されるので3にしておく
					} else {
						int Num = Pattern.GetComponent<StageParam>().GetClearNum(i);
						ClearNumber[PatternNum] = Num;
					}
					PatternNum++;
				}
			}
		}
	}

	// ランダムで引くすべてのステージのクリア条件数を記録
	void SetClearNumForRandom(GameObject UsingStage, int PatternNum) {
		CurrentIndex = 0;
		// Block j starts at j*5; for example, j = 2 writes indices 10 to 14.
		int ActualNum = PatternNum*5;
			for(int i = 0; i < 5; i++){
				if(i == 4) {
					ClearNumber[ActualNum] = 3;		//レアが出題された場合も必ずひらがなとカタカナが出題されるので3にしておく
				} else {
					int Num = UsingStage.GetComponent<StageParam>().GetClearNum(i);
					ClearNumber[ActualNum] = Num;
				}
				ActualNum++;
		}
	}

	// カメラ位置
	void SetCameraPosForRandom(GameObject UsingStage, int PatternNum) {
		CurrentIndex = 0;
		int ActualNum = PatternNum*5;
		for(int i = 0; i < 5; i++){
			// Every slot in the block gets the same camera value from the prefab's StageParam.
			float Pos = UsingStage.GetComponent<StageParam>().GetCameraPos();
			CameraPos[ActualNum] = Pos;
			ActualNum++;
		}
	}

	// 制限しじかん
	void SetTimeLimitForRandom(GameObject UsingStage, int PatternNum) {
		CurrentIndex = 0;
		int ActualNum = PatternNum*5;
		for (int i = 0; i < 5; i++) {
			float Time = UsingStage.GetComponent<StageParam>().GetTimeLimit();
			TimeLimit[ActualNum] = Time;
			ActualNum++;
		}
	}

	public int GetClearNum() {
		// Reads the slot at the shared index. It is only meaningful after a Set call has filled
		// that slot and while the index stays below the array length.
		int Num = ClearNumber[CurrentIndex];
		return Num;
	}

	public float GetCamPos() {
		return CameraPos[CurrentIndex];
	}

	public float GetTimeLimit() {
		return TimeLimit [CurrentIndex];
	}

	/// <summary>
	/// Advanced by callers after each stage; the Set methods reset it to zero.
	/// </summary>
	public void IncrementIndex() {
		CurrentIndex++;
	}

	GameObject SelectStage(string name) {
		switch (name) {
		case "ShortFar":
			return ShortFarPrefab;
		case "Rappid":
			return RappidPrefab;
		case "RappidFar":
			return RappidFarPrefab;
		default:
			break;
		}
		// Unknown names get a new empty GameObject, which MakeStage then instantiates as a copy.
		GameObject ReturnObj = new GameObject ();
		return ReturnObj;
	}

	GameObject[] SelectRandomStage() {
		return RappidFarRandomPrefabs;
	}

	/// <summary>
	/// Returns the CamPosZ of the last StageParam read during generation.
	/// </summary>
	public float GetPosZOfCam () {
		return CurrentCamZPos;
	}

}
