/*
 * Runs stage progression for the game: it tracks the current stage number, finds stage objects in
 * the scene by the name "stage" plus a number, and puts the steward at the current stage's
 * "RightUp" marker. Start has StageConstructer build the first stages and then looks them up, and
 * GoNextStage later advances the number and looks the current and next stages up again. Status
 * strings such as "Wait", "Next", "Transition" and "ChangeStage" are set by the check methods and
 * GoNextStage and exposed through Status. Tutorial steps through four screens, each swapping
 * sprites on named scene objects and switching isStarted. Initialize destroys the stage objects
 * and rebuilds everything from stage 1.
 */
using UnityEngine;

/// <summary>
/// Works as a state of GameController; GameOver switches that controller to its GAMEOVER state
/// through App.GameControl.
/// </summary>
public class Stage : State<GameController> {

	private CameraFade CameraFadeComponent;
	private bool FadeOut;
	private SoundManager SoundManager;
	public LayerMask StewardLayer;

	/// <summary>
	/// Stages per block; GoNextStage, CheckConstructStage and SetVisible treat its multiples (15,
	/// 30, 45, 60) as the points where stage building, music and stage sprites change.
	/// </summary>
	public static int STAGE_UNIT = 15;
	/// <summary>
	/// SetVisible uses indices 0, 1 and 2, from stages 15, 30 and 45 onward, so all three entries
	/// must exist before StageNum reaches 45.
	/// </summary>
	public Sprite[] StageSprite;

	private GameObject CurrentStage;
	private GameObject NextStage;

	private bool FaildFlag;
	private bool SuccessFlag;
	private bool GameOverFlag;
	
	private string CurrentStatus;
	/// <summary>
	/// Stage objects are found by "stage" + number, so with StageNum 1 the current stage is
	/// "stage1" and the next one is "stage2".
	/// </summary>
	private int StageNum = 1;
	/// <summary>
	/// Selects which tutorial step runs, from 1 to 4; above 4 the switch in Tutorial does nothing.
	/// </summary>
	private int TutorialStep = 1;
	
	private bool[] FinishList;

	/// <summary>
	/// Written by the tutorial steps, StartGame, StopGame and GameOver, and read back through
	/// isGameStarted.
	/// </summary>
	public bool isStarted;
	/// <summary>
	/// Decides whether a mouse click may advance TutorialStep; SecondStep and ForthStep clear it,
	/// and SecondStep sets it again once the steward reports "Collision".
	/// </summary>
	private bool StepIncrement;

	private StageConstructer StageConstructer;
	private Loop Loop;

	void Start() {
		CameraFadeComponent = GetComponent<CameraFade>();
        SoundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		StageConstructer = GameObject.Find("StageConstructer").GetComponent<StageConstructer>();
		Loop = GameObject.Find("BackgroundObject").GetComponent<Loop>();
		// MakeFirst has to create the stage objects before FirstStage and SetVisible look them up
		// by name.
		StageConstructer.MakeFirst();
		FirstStage();
		Time.timeScale = 1.0f;
		StepIncrement = true;
		// When the tutorial is going to play, isStarted is left false here and the tutorial steps
		// set it from then on.
		if (StageNum == 1 && !CustomSaveData.save_field.tutorialFlag) { //チュートリアルを初めて開始
			Save.playTutorial = true;
		} else {
			isStarted = true;
		}		
		CurrentStatus = "Wait";
		SetVisible();
	}

	/// <summary>
	/// Runs the current step's display and state logic first, then checks for a click; on step 1
	/// the click also makes the steward build its tower before the step moves to 2.
	/// </summary>
	public void Tutorial()
	{
		switch(TutorialStep) {
		case 1: FirstStep(); break;
		case 2: SecondStep(); break;
		case 3: ThirdStep(); break;
		case 4: ForthStep(); break;
		default: break;
		}
		if (Input.GetMouseButtonDown(0) && StepIncrement) {
			if (TutorialStep == 1) {
				Steward steward = GameObject.Find("Steward").GetComponent<Steward>();
				steward.MakeTower();
			}
			TutorialStep++;
		}
	}

	/// <summary>
	/// Shows the balloon with message 0, keeps the game stopped and cancels any reward popup.
	/// </summary>
	private void FirstStep()
	{
		Tutorial tutorial = GameObject.Find("Tutorial").GetComponent<Tutorial>();

		GameObject balloon = GameObject.Find("Balloon");
		SpriteRenderer balloonSprite = balloon.GetComponent<SpriteRenderer>();
		
		GameObject message = GameObject.Find("Content");
		SpriteRenderer messageSprite = message.GetComponent<SpriteRenderer>();

		balloonSprite.sprite = tutorial.GetBalloon();
		messageSprite.sprite = tutorial.GetMessage(0);
		
		isStarted = false;

		GameObject reward = GameObject.Find("Reward");
		reward.GetComponent<Reward>().CancelPopUp();
	}
	
	/// <summary>
	/// Hides the balloon, shows the first hint, stops the timer and lets the game run, but turns
	/// off click advancing; this step ends by itself when the steward reports "Collision".
	/// </summary>
	private void SecondStep()
	{
		Tutorial tutorial = GameObject.Find("Tutorial").GetComponent<Tutorial>();
		
		GameObject balloon = GameObject.Find("Balloon");
		SpriteRenderer balloonSprite = balloon.GetComponent<SpriteRenderer>();
		GameObject message = GameObject.Find("Content");
		SpriteRenderer messageSprite = message.GetComponent<SpriteRenderer>();
		GameObject hint = GameObject.Find("Hint");
		SpriteRenderer hintSprite = hint.GetComponent<SpriteRenderer>();
		GameObject hintText = GameObject.Find("HintText");
		SpriteRenderer hintTextSprite = hintText.GetComponent<SpriteRenderer>();
		Timer timer = GameObject.Find("Timer").GetComponent<Timer>();
		
		balloonSprite.sprite = tutorial.GetEmpty();
		messageSprite.sprite = tutorial.GetEmpty();
		hintSprite.sprite = tutorial.GetHint();
		hintTextSprite.sprite = tutorial.GetHintText();
		timer.StopTimer();

		isStarted = true;
		StepIncrement = false;

		GameObject[] steward_array = GameObject.FindGameObjectsWithTag("Steward");
		int size = steward_array.Length;
		Steward steward = GameObject.Find("Steward").GetComponent<Steward>();
		// Kicking is allowed only with exactly three "Steward"-tagged objects and the steward in
		// "Wait"; rotation starts only while Steward_2 shows the sprite named "steward_top".
		if(size == 3 && steward.Status() == "Wait") {
			ActionHelper.allowKick = true;
			GameObject steward2 = GameObject.Find("Steward_2");
			SpriteRenderer steward2Sprite = steward2.GetComponent<SpriteRenderer>();
			if(steward2Sprite.sprite.name == "steward_top") {
				steward.StartRotation();
			}
		} else if(size > 3) {
			// Extra stewards are removed by name from Steward_3 upward; for example, size 5
			// destroys Steward_3 and Steward_4.
			for(int i = 3; i < size; i++){
				string steward_name = "Steward_" + i;
				Destroy(GameObject.Find(steward_name));
			}
		}

		// Moving to step 3 here turns clicks back on and kicking off, so the player goes on from
		// step 3 by clicking.
		if(steward.Status() == "Collision") {
			StepIncrement = true;
			TutorialStep++;
			ActionHelper.allowKick = false;
		}

		GameObject reward = GameObject.Find("Reward");
		reward.GetComponent<Reward>().CancelPopUp();
	}

	/// <summary>
	/// Shows the balloon with message 1 and the arrow, and calls TimeToImage on the timer; the game
	/// is stopped only once both the steward and the princess are in "Wait".
	/// </summary>
	private void ThirdStep()
	{
		Tutorial tutorial = GameObject.Find("Tutorial").GetComponent<Tutorial>();
		
		GameObject balloon = GameObject.Find("Balloon");
		SpriteRenderer balloonSprite = balloon.GetComponent<SpriteRenderer>();
		GameObject message = GameObject.Find("Content");
		SpriteRenderer messageSprite = message.GetComponent<SpriteRenderer>();
		GameObject arrow = GameObject.Find("Arrow");
		SpriteRenderer arrowSprite = arrow.GetComponent<SpriteRenderer>();
		Timer timer = GameObject.Find("Timer").GetComponent<Timer>();

		balloonSprite.sprite = tutorial.GetBalloon();
		messageSprite.sprite = tutorial.GetMessage(1);
		arrowSprite.sprite = tutorial.GetArrow();
		timer.TimeToImage();

		Steward steward = GameObject.Find("Steward").GetComponent<Steward>();
		Princess princess = GameObject.Find("Princess").GetComponent<Princess>();
		if(steward.Status() == "Wait" && princess.Status() == "Wait") {
			isStarted = false;
		}
		GameObject reward = GameObject.Find("Reward");
		reward.GetComponent<Reward>().CancelPopUp();
	}

	/// <summary>
	/// Blanks the balloon, message, arrow and first hint, and shows the second hint; StepIncrement
	/// stays false, so clicks no longer change TutorialStep after this point.
	/// </summary>
	private void ForthStep()
	{
		Tutorial tutorial = GameObject.Find("Tutorial").GetComponent<Tutorial>();
		
		GameObject balloon = GameObject.Find("Balloon");
		SpriteRenderer balloonSprite = balloon.GetComponent<SpriteRenderer>();
		GameObject message = GameObject.Find("Content");
		SpriteRenderer messageSprite2 = message.GetComponent<SpriteRenderer>();
		GameObject arrow = GameObject.Find("Arrow");
		SpriteRenderer arrowSprite = arrow.GetComponent<SpriteRenderer>();
		GameObject hint = GameObject.Find("Hint");
		SpriteRenderer hintSprite2 = hint.GetComponent<SpriteRenderer>();
		GameObject hintText = GameObject.Find("HintText");
		SpriteRenderer hintTextSprite2 = hintText.GetComponent<SpriteRenderer>();
		GameObject hint2 = GameObject.Find("Hint2");
		SpriteRenderer newHintSprite = hint2.GetComponent<SpriteRenderer>();
		GameObject hint2Text = GameObject.Find("Hint2Text");
		SpriteRenderer newHintTextSprite = hint2Text.GetComponent<SpriteRenderer>();
		Timer timer = GameObject.Find("Timer").GetComponent<Timer>();
		
		balloonSprite.sprite = tutorial.GetEmpty();
		messageSprite2.sprite = tutorial.GetEmpty();
		arrowSprite.sprite = tutorial.GetEmpty();
		
		hintSprite2.sprite = tutorial.GetEmpty();
		hintTextSprite2.sprite = tutorial.GetEmpty();
		newHintSprite.sprite = tutorial.GetHint();
		newHintTextSprite.sprite = tutorial.GetHintText();

		if(timer.Status() == "") {
			timer.StartTimer();
		}

		isStarted = true;
		StepIncrement = false;

		Steward steward = GameObject.Find("Steward").GetComponent<Steward>();
		// Once the steward reaches "Collision" or "Fall", the tutorial is marked done in Save and
		// the second hint is hidden.
		if(steward.Status() == "Collision" || steward.Status() == "Fall") {
			isStarted = true;
			Save.playTutorial = false;
			newHintSprite.sprite = tutorial.GetEmpty();
			newHintTextSprite.sprite = tutorial.GetEmpty();
		}
	}

	/// <summary>
	/// The current and next stages must be found before ReadyForNext reads the current stage's
	/// RightUp marker.
	/// </summary>
	public void FirstStage() {
		SetCurrentStage();
		SetNextStage();
		ReadyForNext();
	}

	public string Status() {
		return CurrentStatus;
	}
	
	public void SetStatus(string state) {
		CurrentStatus = state;
	}

	public void StartGame() {
		isStarted = true;
	}
	public void StopGame() {
		isStarted = false;
	}
	/// <summary>
	/// isStarted is always cleared, but the sound fade and state change happen only when
	/// CheckGameOver has set GameOverFlag; the flag is then reset, so later calls do not switch
	/// state again.
	/// </summary>
	public void GameOver() {
		isStarted = false;
		if(GameOverFlag) {
			GameOverFlag = false;
			SoundManager.FadeOutSwitcher("ToResult");
			App.GameControl.ChangeState(GameController.STATE.GAMEOVER);
		}
	}
	
	public bool isGameStarted() {
		return isStarted;
	}

	/// <summary>
	/// Moves status to "Next" once the steward reports "Collision", and otherwise leaves it
	/// unchanged.
	/// </summary>
	public void CheckWaitingStatus()
	{
		Steward steward = GameObject.Find("Steward").GetComponent<Steward>();
		if(steward.Status() == "Collision") {
			CurrentStatus = "Next";
		}
	}

	/// <summary>
	/// Status goes back to "Wait" only when the camera is in "Wait" and the steward is neither
	/// "Landing" nor "Fly".
	/// </summary>
	public void CheckTransitionStatus() {
		Steward steward = GameObject.Find("Steward").GetComponent<Steward>();
		MainCamera Camera = GameObject.Find("MainCamera").GetComponent<MainCamera>();
		if(Camera.Status() == "Wait"
		   && steward.Status() != "Landing"
		   && steward.Status() != "Fly") {
			CurrentStatus = "Wait";
		}
	}

	public void GoNextStage() {
		StageNum = StageNum + 1;
		SetCurrentStage();
		// True exactly at 15, 30, 45, 60 and so on; for example 15 gives (0) % 15 == 0, while 14
		// gives -1 % 15 == -1. 15 takes the first branch, 30 and 45 the second, and 60 and above
		// the third.
		if((StageNum-STAGE_UNIT) % STAGE_UNIT == 0 && StageNum >= STAGE_UNIT) {
			
			if(StageNum == STAGE_UNIT){ //15 Stage~
				StageConstructer.MakeStageRandom();
                global::SoundManager.Instance.InGameSwitcher(1);
                global::SoundManager.Instance.ResultSwitcher(1);
			}
			else if(StageNum >= STAGE_UNIT*2 && StageNum < STAGE_UNIT*4){ //30 ~
				StageConstructer.MakeStageRandom();
                global::SoundManager.Instance.InGameSwitcher(2);
                global::SoundManager.Instance.ResultSwitcher(2);
			}
			else if(StageNum >= STAGE_UNIT*4){ //60 ~
				StageConstructer.MakeStageRandom();
                global::SoundManager.Instance.InGameSwitcher(3);
                global::SoundManager.Instance.ResultSwitcher(2);
            }
			SetNextStage();
			ReadyForNext();
			CurrentStatus = "ChangeStage";
		} else {
			SetCurrentStage();
			CheckConstructStage();
			SetNextStage();
			ReadyForNext();
			CurrentStatus = "Transition";
		}
	}

	public void ChangeLevel() {

	}

	/// <summary>
	/// C# remainders keep the sign of the dividend, so below 15 the value is negative and the index
	/// always moves; for example 5 gives -10. Stages 15 and 16 give 0 and 1 and are skipped, and 17
	/// gives 2 and increments.
	/// </summary>
	public void CheckConstructStage() {
		if((StageNum-STAGE_UNIT) % STAGE_UNIT != 0 && (StageNum-STAGE_UNIT) % STAGE_UNIT != 1) {
			StageConstructer.IncrementIndex();
		}
	}

	/// <summary>
	/// If several children are named RightUp the last one wins, and if there is none the steward is
	/// placed at Vector3.zero. Afterwards the "FallDown" object is moved to where "less" is.
	/// </summary>
	public void ReadyForNext() {
		Transform[] trans = GetCurrentStage().GetComponentsInChildren<Transform>();
		Vector3 curPos = Vector3.zero;
		foreach(Transform child in trans) {
			if(child.gameObject.name == "RightUp") {
				curPos = child.position;
			}
		}
		Steward steward = GameObject.Find("Steward").GetComponent<Steward>();
		steward.SetStewardInitPos(curPos);
		GameObject p1 = GameObject.Find("less");
		GameObject p2 = GameObject.Find("FallDown");
		p2.transform.position = p1.transform.position;
	}
	
	/// <summary>
	/// Resets the steward, timer, life and camera, then this stage through Initialize.
	/// </summary>
	public void InitializeAll() {
		Steward steward = GameObject.Find("Steward").GetComponent<Steward>();
		Timer timer = GameObject.Find("Timer").GetComponent<Timer>();
		MainCamera camera = GameObject.Find("MainCamera").GetComponent<MainCamera>();
		Life life = GameObject.Find("Life").GetComponent<Life>();

		steward.Initialize();
		timer.Initialize();
		life.Initialize();
		camera.Initialize();
		this.Initialize();
	}

	/// <summary>
	/// GetComponentsInChildren includes the stage object itself; this returns the first child named
	/// RightUp, or Vector3.zero if there is none.
	/// </summary>
	public Vector3 GetStageRightUpPos() {
		Transform[] trans = GetCurrentStage().GetComponentsInChildren<Transform>();
		foreach(Transform child in trans) {
			if(child.gameObject.name == "RightUp") {
				return child.position;
			}
		}
		return Vector3.zero;
	}

	public Vector3 GetStageLeftUpPos() {
		Transform[] trans = GetCurrentStage().GetComponentsInChildren<Transform>();
		foreach(Transform child in trans) {
			if(child.gameObject.name == "LeftUp") {
				return child.position;
			}
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Looks up stage StageNum - 1 by name on each call; CheckOverStage destroys only StageNum - 2,
	/// so that stage is still present.
	/// </summary>
	public Vector3 GetPreviousRightUpPos() {
		Transform[] trans = GetPreviousStage().GetComponentsInChildren<Transform>();
		foreach(Transform child in trans) {
			if(child.gameObject.name == "RightUp") {
				return child.position;
			}
		}
		return Vector3.zero;
	}

	public Vector3 GetNextLeftUpPos() {
		Transform[] trans = GetNextStage().GetComponentsInChildren<Transform>();
		foreach(Transform child in trans) {
			if(child.gameObject.name == "LeftUp") {
				return child.position;
			}
		}
		return Vector3.zero;
	}

	/// <summary>
	/// For each LeftUp marker on the next stage, a line is cast 0.2 units left and 0.2 up on
	/// StewardLayer; for example, LeftUp at (3, 1) tests the segment to (2.8, 1.2).
	/// </summary>
	public bool checkStewardCollision() {
		int stageNum = StageNum + 1;
		string stage = "stage" + stageNum;
		GameObject nextStage = GameObject.Find(stage);
		bool flag = false;
		Transform[] trans = nextStage.GetComponentsInChildren<Transform>();
		foreach(Transform child in trans) {
			if(child.gameObject.name == "LeftUp") {
				Vector2 pos1 = new Vector2(child.position.x, child.position.y);
				Vector2 pos2 = new Vector2(child.position.x-0.2f, child.position.y+0.2f);
				flag = 
					Physics2D.Linecast(pos1, pos2, StewardLayer);
				if(flag) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The angle comes from Atan(x/y), so it is measured from the vertical, and negative results
	/// are shifted by 180 into the range 0 to 180. From (0,0) to (2,2) gives 45; to (2,-2) gives
	/// atan(-1) = -45, which becomes 135.
	/// </summary>
	public float GetFixedAngle() {
		Transform[] child = GetCurrentStage().GetComponentsInChildren<Transform>();
		Transform[] nextChild = GetNextStage().GetComponentsInChildren<Transform>();
		Vector3 curPos = Vector3.zero;
		Vector3 nextPos = Vector3.zero;
		foreach(Transform t in child) {
			if(t.gameObject.name == "RightUp") {
				curPos = t.position;
			}
		}
		foreach(Transform nextT in nextChild) {
			if(nextT.gameObject.name == "LeftUp") {
				nextPos = nextT.position;
			}
		}
		float xDist = nextPos.x - curPos.x;
		float yDist = nextPos.y - curPos.y;
		float calcAngle = Mathf.Atan(xDist/yDist)*180/Mathf.PI;

		if(calcAngle < 0.0f) {
			calcAngle = 180 + calcAngle;
		}
		return calcAngle;
	}

	public void SetCurrentStage() {
		int stageNum = StageNum;
		string stage = "stage" + stageNum;
		CurrentStage = GameObject.Find(stage);
	}

	public void SetNextStage() {
		int stageNum = StageNum + 1;
		string stage = "stage" + stageNum;
		NextStage = GameObject.Find(stage);
	}

	public GameObject GetCurrentStage() {
		return CurrentStage;
	}

	public GameObject GetPreviousStage() {
		int stageNum = StageNum - 1;
		string stage = "stage" + stageNum;
		return GameObject.Find(stage);
	}

	public GameObject GetNextStage() {
		return NextStage;
	}

	public int GetStageNum() {
		return StageNum;
	}

	/// <summary>
	/// The midpoint of the current RightUp and the next LeftUp in world space; for example (0,0)
	/// and (4,2) give (2,1).
	/// </summary>
	public Vector2 GetCenterPosition() {
		Transform[] child = GetCurrentStage().GetComponentsInChildren<Transform>();
		Transform[] nextChild = GetNextStage().GetComponentsInChildren<Transform>();
		Vector3 curPos = Vector3.zero;
		Vector3 nextPos = Vector3.zero;
		foreach(Transform t in child) {
			if(t.gameObject.name == "RightUp") {
				curPos = t.position;
			}
		}
		foreach(Transform nextT in nextChild) {
			if(nextT.gameObject.name == "LeftUp") {
				nextPos = nextT.position;
			}
		}
		float x = (nextPos.x+curPos.x)/2.0f;
		float y = (nextPos.y+curPos.y)/2.0f;
		Vector2 centerPos = new Vector2(x,y);
		return centerPos;
	}

	/// <summary>
	/// Uses localPosition, so each marker is relative to its own parent and the two may not share a
	/// frame.
	/// </summary>
	public Vector2 GetLocalCenterPosition() {
		Transform[] child = GetCurrentStage().GetComponentsInChildren<Transform>();
		Transform[] nextChild = GetNextStage().GetComponentsInChildren<Transform>();
		Vector3 curPos = Vector3.zero;
		Vector3 nextPos = Vector3.zero;
		foreach(Transform t in child) {
			if(t.gameObject.name == "RightUp") {
				curPos = t.localPosition;
			}
		}
		foreach(Transform nextT in nextChild) {
			if(nextT.gameObject.name == "LeftUp") {
				nextPos = nextT.localPosition;
			}
		}
		float x = (nextPos.x+curPos.x)/2.0f;
		float y = (nextPos.y+curPos.y)/2.0f;
		Vector2 centerPos = new Vector2(x,y);
		return centerPos;
	}

	public bool Success() {
		return SuccessFlag;
	}

	public void SetStageStatus(bool isSuccess) {
		SuccessFlag = isSuccess;
	}

	public bool CheckFinishList() {
		return false;
	}

	public void UpdateFinishList() {
	}

	/// <summary>
	/// The flag is only ever set to true here, so once life has reached zero this keeps returning
	/// true until GameOver uses up the flag.
	/// </summary>
	public bool CheckGameOver() {
		GameObject life = GameObject.Find("Life");
		int current = life.GetComponent<Life>().GetCurrent();
		if(current <= 0) {
			GameOverFlag = true;
		}
		return GameOverFlag;
	}

	/// <summary>
	/// Only from stage 15 on is the view moved toward the z position that the constructor gives.
	/// </summary>
	public void MoveForChageStage() {
		if(StageNum >= STAGE_UNIT) {
			MoveWithCameraTo(StageConstructer.GetCamPos());
		}
	}

	/// <summary>
	/// Each call covers one tenth of the remaining z distance: with the camera at -10 and a target
	/// of -20 it moves by -1, then by -0.9, and so on. The HUD objects get the same offset so they
	/// stay aligned with the camera, using each object's local axes, which is Translate's default.
	/// </summary>
	public void MoveWithCameraTo(float pos_z) {
		GameObject mainCamera = GameObject.Find("MainCamera");
		GameObject timerObject = GameObject.Find("TimerObjects");
		GameObject lifeObjects = GameObject.Find("Lifes");
		GameObject scoreObject = GameObject.Find("Score");
		GameObject gameScore = GameObject.Find("GameScoreNum");
		
		Vector3 findDist = mainCamera.transform.position;
		Vector3 distance = new Vector3(0, 0, (pos_z-findDist.z)/10);
		mainCamera.transform.Translate(distance);
		timerObject.transform.Translate(distance);
		lifeObjects.transform.Translate(distance);
		scoreObject.transform.Translate(distance);
		gameScore.transform.Translate(distance);
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, while the "Stage1(Clone)" object is removed at
	/// once by DestroyImmediate.
	/// </summary>
	private void DestroyOverStage() {
		Destroy (CurrentStage);
		Destroy (NextStage);
		DestroyImmediate (GameObject.Find("Stage1(Clone)"));

		GameObject[] child = GameObject.FindGameObjectsWithTag("StageUnit");
		if (child != null) {
			foreach (GameObject o in child) {
				Destroy(o);
			}
		}
	}
	
	/// <summary>
	/// Keeps the current and previous stages and removes the one before them; for example, StageNum
	/// 5 destroys "stage3".
	/// </summary>
	public void CheckOverStage() {
		if (StageNum > 2) {
			int stageNum = StageNum - 2;
			string stage = "stage" + stageNum;
			GameObject target = GameObject.Find (stage);
			if (target != null) {
				Destroy (target);
			}
		}
	}

	/// <summary>
	/// Stages 1 to 14 keep their own sprites. At a multiple of 15, only the next stage gets the new
	/// sprite, because the current stage still belongs to the earlier block; for example, at 15
	/// "stage16" gets StageSprite[0], and from 16 to 29 both stages use it.
	/// </summary>
	public void SetVisible() {
		int boolStartNum = StageNum;
		int boolNextNum = StageNum + 1;
		string startStageStr = "stage" + boolStartNum;
		string nextStageStr = "stage" + boolNextNum;

		SpriteRenderer currentStageSprite = GameObject.Find(startStageStr).GetComponent<SpriteRenderer>();
		SpriteRenderer nextStageSprite = GameObject.Find(nextStageStr).GetComponent<SpriteRenderer>();
		if(StageNum == STAGE_UNIT) {
			nextStageSprite.sprite = StageSprite[0];
		} else if(StageNum > STAGE_UNIT && StageNum < STAGE_UNIT*2) {
			currentStageSprite.sprite = StageSprite[0];
			nextStageSprite.sprite = StageSprite[0];
		} else if(StageNum == STAGE_UNIT*2) {
			nextStageSprite.sprite = StageSprite[1];
		} else if(StageNum > STAGE_UNIT*2 && StageNum < STAGE_UNIT*3) {
			currentStageSprite.sprite = StageSprite[1];
			nextStageSprite.sprite = StageSprite[1];
		} else if(StageNum == STAGE_UNIT*3) {
			nextStageSprite.sprite = StageSprite[2];
		} else if(StageNum > STAGE_UNIT*3) {
			currentStageSprite.sprite = StageSprite[2];
			nextStageSprite.sprite = StageSprite[2];
		}
		GameObject.Find(startStageStr).GetComponent<SpriteRenderer>().enabled = true;
		GameObject.Find(nextStageStr).GetComponent<SpriteRenderer>().enabled = true;
	}

	/// <summary>
	/// Blanks the balloon, the message and both hints with their texts; the arrow sprite is not
	/// changed here.
	/// </summary>
	public void ClearTutorial() {
		Tutorial tutorial = GameObject.Find("Tutorial").GetComponent<Tutorial>();
		
		GameObject balloon = GameObject.Find("Balloon");
		SpriteRenderer balloonSprite = balloon.GetComponent<SpriteRenderer>();
		GameObject message = GameObject.Find("Content");
		SpriteRenderer messageSprite = message.GetComponent<SpriteRenderer>();
		GameObject hint = GameObject.Find("Hint");
		SpriteRenderer hintSprite = hint.GetComponent<SpriteRenderer>();
		GameObject hintText = GameObject.Find("HintText");
		SpriteRenderer hintTextSprite = hintText.GetComponent<SpriteRenderer>();
		GameObject hint2 = GameObject.Find("Hint2");
		SpriteRenderer hint2Sprite = hint2.GetComponent<SpriteRenderer>();
		GameObject hint2Text = GameObject.Find("Hint2Text");
		SpriteRenderer hint2TextSprite = hint2Text.GetComponent<SpriteRenderer>();

		balloonSprite.sprite = tutorial.GetEmpty();
		messageSprite.sprite = tutorial.GetEmpty();
		hintSprite.sprite = tutorial.GetEmpty();
		hintTextSprite.sprite = tutorial.GetEmpty();
		hint2Sprite.sprite = tutorial.GetEmpty();
		hint2TextSprite.sprite = tutorial.GetEmpty();
	}

	/// <summary>
	/// StageNum has to be reset to 1 before SetVisible and the lookups, because they build object
	/// names from it. MakeFirst runs after the old stages are removed so the new ones take their
	/// names.
	/// </summary>
	public void Initialize() {
		CurrentStatus = "Wait";

		Loop.Initialize();

		DestroyOverStage();

		StageConstructer.MakeFirst();

		StageNum = 1;
		SetVisible();
		SetCurrentStage();
		SetNextStage();
		ReadyForNext();
	}
}
