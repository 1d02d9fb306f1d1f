/*
 * Builds, tilts and resolves a stack of characters as a per-frame state machine, with the current
 * state kept in the CurrentStatus string that StewardController reads each frame to choose which
 * methods to call. In "Wait", MakeTower spawns up to 15 characters at scattered points, and
 * MoveToTowar slides them into goal slots stacked upward from the first one. Slots beyond the
 * stage's clear count go under the "over" object and the rest go under "less". "Rotation" turns
 * "Steward_parent" around the bottom goal until the summed tilt reaches the stage's fixed angle,
 * and CheckCollisionStatus then picks "Collision" or "Fall". Later states move surplus characters
 * through the "Landing" and "FlyAway" groups, shake the stage, and reset through Initialize.
 */
using UnityEngine;

public class Steward : MonoBehaviour {

  // Init.
  public GameObject Steward_prefab;
  public Sprite Steward_top;
  public Sprite Steward_top_leg;
  public Sprite Steward_bottom;
  public Sprite Steward_middle;
  public Sprite Steward_fall;
  public Sprite King_top;
  public Sprite King_top_leg;
  public Sprite King_bottom;
  public Sprite King_middle;
  public Sprite King_fall;
  public Sprite King_coming;
  public Vector3 Steward_init_pos = Vector3.zero;
  public int[] StewardLimit;
  /// <summary>
  /// Layers tested by the short line cast from the stage's "LeftUp" marker in CheckCollisionStatus.
  /// </summary>
  public LayerMask StewardLayer;
  private Life Life;
  private SoundManager SoundManager;

  // Variable.
  // Steward.
  private Vector3 FirstStewardPosition;
  /// <summary>
  /// World-space goal for each slot index, written by MakeTower; the same index is used in
  /// AllStewards and as the spawn's sorting order.
  /// </summary>
  private Vector3[] StewardsGoal;
  private Vector3[] LocalStewardsGoal;
  /// <summary>
  /// Local pose snapshot taken on the first RotateAnim after Initialize; Swang eases characters
  /// back toward these values.
  /// </summary>
  private Vector3[] LocalStewardsGoalAngle;
  private GameObject[] AllStewards;
  private GameObject[] GoAwayStewards;
  /// <summary>
  /// Write index into GoAwayStewards, wrapping from 29 back to 0.
  /// </summary>
  private int GoAwayStewardsCount;
  private float FallDownSpan;
  /// <summary>
  /// Sum of the per-frame rotation steps, compared against the stage's fixed angle.
  /// </summary>
  private float TotalTiltAngle;
  /// <summary>
  /// Per-frame rotation step, which grows by 2*RotateSpeed² each frame: with RotateSpeed 1 the
  /// steps are 2, 4, 6, 8 and the totals are 2, 6, 12, 20.
  /// </summary>
  private float TempTiltAngle;
  private float FallDownSpeed;
  /// <summary>
  /// Clear count read from Param on each spawn; Rotate uses it in the king-top check and Swang uses
  /// it as its loop bound.
  /// </summary>
  private int StewardsNum;
  private Vector3 FirstParentAngle;
  private float SwangMove;
  private float SwangRot;
  public string CurrentStatus;
  // King.
  public int KingCounter;
  public int KingMaxCount = 80;
  public int KingAppearNum = 30;
  private bool IsKing;
  /// <summary>
  /// Spawns since the last Rotate call; Rotate sets IsKingTop when this equals StewardsNum.
  /// </summary>
  private int IsKingTopChecker;
  private bool IsKingTop;
  // Rotation.
  private float FixedAngle;
  /// <summary>
  /// Stays true until RotateAnim records the rest poses once; Initialize sets it back to true.
  /// </summary>
  private bool IsFirstPoses = true;
  private Vector3 RotationPoint;
  private Vector3 rotateAxis;
  /// <summary>
  /// Lets Rotate capture the parent angle only once, and only on stage 1; Initialize restores that
  /// angle.
  /// </summary>
  private bool IsFirstMovement = true;
  private float RotateSpeed = 1.0f;
  // FlyAway.
  public bool LandedFlg;
  private float LandedSpan;
  /// <summary>
  /// Per-frame stage shake during Landing. The horizontal step flips sign once its running total
  /// exceeds ThrethHorizon.
  /// </summary>
  public float MagnitudeHorizon = 0.04f;
  public float MagnitudeVerti = 0.05f;
  public float ThrethHorizon = 0.04f;
  public float ThrethVerti = 0.1f;
  private float TotalHorizon;
  private float TotalVerti;
  /// <summary>
  /// Characters moved from Landing to FlyAway since SetLanding, used to space them out. The total
  /// is the transform count under "over", and that count includes "over" itself.
  /// </summary>
  private int FlyAwayNumbers;
  private int TotalFlyAwayNumbers;

	// Use this for initialization
	void Start () {
    // Fifteen slots matches MakeTower's cap on tagged characters; GoAwayStewards holds 30 entries
    // with a wrapping index.
    StewardsGoal = new Vector3[15];
    AllStewards = new GameObject[15];
    GoAwayStewards = new GameObject[30];
    LocalStewardsGoal = new Vector3[15];
    LocalStewardsGoalAngle = new Vector3[15];
    Life = GameObject.Find("Life").GetComponent<Life>();
    SoundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    CurrentStatus = "Wait";
	}

  public string Status() {
    return CurrentStatus;
  }

  public void ChangeStewardStatus(string state) {
    CurrentStatus = state;
  }

  /// <summary>
  /// Spawns at most one character per call, and only while more than 0.3 remains on the Timer and
  /// fewer than 15 "Steward"-tagged objects exist. The current count becomes the new slot index.
  /// </summary>
  public void MakeTower() {
    Timer Timer = GameObject.Find("Timer").GetComponent<Timer>();
    if (Timer.GetTimeLeft() > 0.3) {
      GameObject[] Stewards = GameObject.FindGameObjectsWithTag("Steward");
      int count = Stewards.Length;
      if (count < 15) {
        
        SoundManager.PlayComingSE();
        // Set on the prefab before instantiating, so each copy draws with its slot index as its
        // order and later spawns sort above earlier ones.
        Steward_prefab.renderer.sortingOrder = count;
        Vector3 newPos = GetStewardPosition(count);
        StewardsGoal[count] = newPos;
        Vector3 pos;
        pos = new Vector3();
        // The spawn point is 1 to 5 units left of the goal and up to 5 units above or below it;
        // MoveToTowar then slides the character in.
        pos.x = newPos.x - Random.Range(1.0f, 5.0f);
        pos.y = newPos.y - Random.Range(-5.0f, 5.0f);

        GameObject instantiateSteward = Instantiate(Steward_prefab, pos, Quaternion.identity) as GameObject;
        AllStewards[count] = instantiateSteward;

        KingCounter++;
        IsKingTopChecker++;

        // A king is flagged only when the counter hits the threshold and Life.GetCurrent() is not
        // 4. Any other spawn clears IsKing.
        if (KingCounter == KingAppearNum) {
          KingAppearNum = Random.Range(30, KingMaxCount);
          KingCounter = 0;
          if (Life.GetCurrent() != 4) {
            IsKing = true;
            instantiateSteward.GetComponent<SpriteRenderer>().sprite = King_coming;
          }
        } else {
          IsKing = false;
        }
        
        // King status is carried only by the "_King" name suffix, which the sprite methods test
        // with Contains("King").
        string stewardName = "Steward_" + count;
        if (IsKing) {
          stewardName = "Steward_" + count + "_King";
        }
        instantiateSteward.name = stewardName;

        Param NumParam = GameObject.Find("Param").GetComponent<Param>();
        StewardsNum = NumParam.GetClearNum();
        // The slot is compared one-based with the clear count. With a clear count of 5, slots 5
        // and above go under "over" with StewardGoAwayController enabled, and slots 0–4 go under
        // "less".
        if (count+1 > NumParam.GetClearNum()) {
          instantiateSteward.transform.parent = GameObject.Find("over").transform;
          instantiateSteward.GetComponent<StewardGoAwayController>().enabled = true;
          GoAwayStewards[GoAwayStewardsCount] = instantiateSteward;
          if (GoAwayStewardsCount < 29) {
            GoAwayStewardsCount++;
          } else {
            GoAwayStewardsCount = 0;
          }
        } else {
          instantiateSteward.transform.parent = GameObject.Find("less").transform;
        }

        // The first spawn fixes FirstStewardPosition one unit below its goal; Rotate adds the unit
        // back, so the pivot is the bottom goal.
        if (count == 0) {
          FirstStewardPosition = StewardsGoal[count];
          FirstStewardPosition.y--;
        }
      }
    }
  }

  /// <summary>
  /// Each frame, moves every character a third of its remaining offset, so an x gap of 3 becomes 2
  /// and then 1.33. Once the x gap is 0.2 or less, the character snaps to its goal and gets its
  /// positional sprite. The loop bound comes from the tagged count, not from AllStewards.
  /// </summary>
  public void MoveToTowar() {
    GameObject[] Stewards = GameObject.FindGameObjectsWithTag("Steward");
    for (int i = 0; i < Stewards.Length; i++) {
      if (AllStewards[i]) {
        float diffX = StewardsGoal[i].x - AllStewards[i].transform.position.x;
        float diffY = StewardsGoal[i].y - AllStewards[i].transform.position.y;
        if (Mathf.Abs(diffX) > 0.2f) {
          Vector3 diffVec = new Vector3(diffX/3, diffY/3, 0.0f);
          AllStewards[i].transform.Translate(diffVec);
        } else {
          AllStewards[i].transform.position = StewardsGoal[i];
          ChangeStewardSprite(i);
        }
      }
    }
  }

  /// <summary>
  /// Slot 0 gets the bottom sprite when slot 1 exists, and the top_leg sprite when it stands alone.
  /// Index count-1 gets the top sprite and any other slot the middle sprite, each in the King
  /// variant when the name says so.
  /// </summary>
  public void ChangeStewardSprite(int num) {
    GameObject[] Stewards = GameObject.FindGameObjectsWithTag("Steward");
    int count = Stewards.Length;
    if (num == 0) {
      if (AllStewards[1]) {
        if (AllStewards[num].name.Contains("King")) {
          AllStewards[num].GetComponent<SpriteRenderer>().sprite = King_bottom;
        } else {
          AllStewards[num].GetComponent<SpriteRenderer>().sprite = Steward_bottom;
        }
      } else {
        if (AllStewards[num].name.Contains("King")) {
          AllStewards[num].GetComponent<SpriteRenderer>().sprite = King_top_leg;
        } else {
          AllStewards[num].GetComponent<SpriteRenderer>().sprite = Steward_top_leg;
        }
      }
    } else if (num == count-1) {
      if (AllStewards[num].name.Contains("King")) {
        AllStewards[num].GetComponent<SpriteRenderer>().sprite = King_top;
      } else {
        AllStewards[num].GetComponent<SpriteRenderer>().sprite = Steward_top;
      }
    } else {
      if (AllStewards[num].name.Contains("King")) {
        AllStewards[num].GetComponent<SpriteRenderer>().sprite = King_middle;
      } else {
        AllStewards[num].GetComponent<SpriteRenderer>().sprite = Steward_middle;
      }
    } 
  }

  /// <summary>
  /// Applies one frame of tilt. Example with fixed angle 25: the totals run 2, 6, 12, 20, 30, and
  /// at 30 the parent is turned back by 25-30+2 = -3, leaving 27°. A king-top frame is turned back
  /// by exactly -5 instead. TotalTiltAngle itself keeps 30.
  /// </summary>
  public void Rotate() {
    if (IsKingTopChecker == StewardsNum) {
      IsKingTop = true;
    }
    IsKingTopChecker = 0;
    TempTiltAngle += RotateSpeed*RotateSpeed*2;
    TotalTiltAngle += TempTiltAngle;

    Stage Stage = GameObject.Find("Stage").GetComponent<Stage>();
    FixedAngle = Stage.GetFixedAngle();

    GameObject Parent = GameObject.Find("Steward_parent");
    // The pivot is the bottom goal, and the rotation runs about the negative Z axis.
    RotationPoint = FirstStewardPosition;
    RotationPoint.y++;
    rotateAxis = new Vector3(0.0f, 0.0f, -1.0f);
    Parent.transform.RotateAround(RotationPoint, rotateAxis, TempTiltAngle);
    // Captured after the first step only, on stage 1; Initialize restores the parent to this
    // angle.
    if (Stage.GetStageNum() == 1 && IsFirstMovement) {
      FirstParentAngle = Parent.transform.rotation.eulerAngles;
      IsFirstMovement = false;
    }

    RotateAnim();

    if (TotalTiltAngle > FixedAngle) {
      if (!IsKingTop) {
        Parent.transform.RotateAround(RotationPoint, rotateAxis, FixedAngle - TotalTiltAngle + 2.0f);
      } else {
        Parent.transform.RotateAround(RotationPoint, rotateAxis, FixedAngle - TotalTiltAngle);
      }
    }
    // Cleared on every call, so the king-top correction applies only to a frame where the counter
    // matched.
    IsKingTop = false;
  }

  /// <summary>
  /// On the first call after Initialize, records each character's local pose for Swang. Every call
  /// then moves the i-th found object left by i²/2·dt and turns it by (i+8)²·dt degrees: i=0 turns
  /// 64°/s without moving, and i=4 moves 8 units/s and turns 144°/s. The order is that of
  /// FindGameObjectsWithTag.
  /// </summary>
  private void RotateAnim() {
    GameObject[] Stewards = GameObject.FindGameObjectsWithTag("Steward");
    for (int i = 0; i < Stewards.Length; i++) {
      if (IsFirstPoses) {
        LocalStewardsGoal[i] = Stewards[i].transform.localPosition;
        LocalStewardsGoalAngle[i] = Stewards[i].transform.localEulerAngles;
      }
      Stewards[i].transform.localPosition += new Vector3(-1.0f * Mathf.Pow(i, 2) / 2.0f * Time.deltaTime, 0.0f, 0.0f);
      Stewards[i].transform.localEulerAngles += new Vector3(0.0f, 0.0f, Mathf.Pow(i+8, 2) * Time.deltaTime);
    }
    IsFirstPoses = false; 
  }

  public void DestroyAllWithDelay() {
    GameObject[] Stewards = GameObject.FindGameObjectsWithTag("Steward");
    if (Stewards.Length > 0) {
      foreach (GameObject steward in Stewards)
      {
        // Each tagged character is removed after a 0.3 second delay.
        Destroy(steward, 0.3f);
      }
    }
  }

  public void DestroyAll() {
    GameObject[] Stewards = GameObject.FindGameObjectsWithTag("Steward");
    if (Stewards.Length > 0) {
      foreach (GameObject steward in Stewards)
      {
        Destroy(steward);
      }
    }
    // Flying and landing characters are cleared only when no lives remain, so otherwise they
    // survive the round reset.
    if (Life.GetCurrent() == 0) {
      DestroyFlyAway();
    }
  }

  public void DestroyFlyAway() {
    GameObject[] FlyAways = GameObject.FindGameObjectsWithTag("FlyAway");
    if (FlyAways.Length > 0) {
      foreach (GameObject flyaway in FlyAways)
      {
        Destroy(flyaway);
      }
    }

    GameObject[] Landings = GameObject.FindGameObjectsWithTag("Landing");
    if (Landings.Length > 0) {
      foreach (GameObject landing in Landings)
      {
        Destroy(landing);
      }
    }
  }

  /// <summary>
  /// Moves each "Steward"-named child of "over" into the FlyAway group with its fall sprite. The
  /// name filter skips "over" itself, which GetComponentsInChildren also returns. The group is then
  /// nudged diagonally by the same random 0.2–0.8 on both axes.
  /// </summary>
  public void FlyAway() {
    GameObject overStewards = GameObject.Find("over");
    GameObject FlyAway = GameObject.Find("FlyAway");
    Transform[] overStewardTransforms = overStewards.GetComponentsInChildren<Transform>();
 
    foreach (Transform sw in overStewardTransforms)
    {
      if (sw.gameObject.name.Contains("Steward")) {
        if (sw.gameObject.name.Contains("King")) {
          sw.gameObject.GetComponent<SpriteRenderer>().sprite = King_fall;
        } else {
          sw.gameObject.GetComponent<SpriteRenderer>().sprite = Steward_fall;        
        }
        sw.transform.parent = FlyAway.transform;
      }
    }
    float span = Random.Range(0.0f, 0.6f);
    FlyAway.transform.Translate(new Vector3(0.2f + span, 0.2f + span, 0.0f));
  }

  /// <summary>
  /// Runs every frame of the landing. The Landing group rotates about the tower pivot with the same
  /// growing step as Rotate, and LandedSpan counts seconds.
  /// </summary>
  public void Landing() {
    LandedSpan += 1.0f * Time.deltaTime;
    GameObject moveStewards = GameObject.Find("less");
    GameObject Landing = GameObject.Find("Landing");
    GameObject FlyAway = GameObject.Find("FlyAway");
    Transform[] LandingTransforms = Landing.GetComponentsInChildren<Transform>();
    TempTiltAngle += RotateSpeed*RotateSpeed*2;
    Landing.transform.RotateAround(RotationPoint, rotateAxis, TempTiltAngle);

    Stage Stage = GameObject.Find("Stage").GetComponent<Stage>();
    GameObject currentStage = Stage.GetCurrentStage();
    Vector3 leftupPos = Stage.GetStageLeftUpPos();

    // Characters that drop below the stage's left-up corner are placed one unit above it, upside
    // down, and reparented, retagged and renamed into FlyAway. leftupPos is changed in place, so
    // offsets add up within a frame: with the corner at x=0 and fewer than 5 in total, the first
    // goes to 1.0 and a second in the same frame to 2.2.
    foreach (Transform tr in LandingTransforms)
    {
      if (tr.gameObject.name.Contains("Chara")) {
        if (tr.position.y < leftupPos.y) {
          if (TotalFlyAwayNumbers < 5) {
            leftupPos.x = leftupPos.x + 1.0f + FlyAwayNumbers * 0.2f;
          } else {
            leftupPos.x = leftupPos.x + 0.5f + FlyAwayNumbers * 0.1f;
          }
          leftupPos.y = leftupPos.y + 1.0f;
          leftupPos.z = tr.position.z;
          tr.position = leftupPos;
          tr.localEulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
          tr.transform.parent = FlyAway.transform;
          tr.gameObject.tag = "FlyAway";
          tr.gameObject.name = "FlyAwayChara";
          FlyAwayNumbers++;
        }
      }
    }

    // For the first half second, "less" tilts 0.1° per frame and the stage shakes. After that, the
    // accumulated offset is added back once and the totals are zeroed, so later frames add
    // nothing.
    if (LandedSpan < 0.5f) {
      moveStewards.transform.RotateAround(RotationPoint, rotateAxis, 0.1f);
      TotalHorizon += MagnitudeHorizon;
      if (Mathf.Abs(TotalHorizon) > Mathf.Abs(ThrethHorizon)) {
        MagnitudeHorizon *= -1.0f;
      }
      TotalVerti += MagnitudeVerti;
      currentStage.transform.localPosition += new Vector3(MagnitudeHorizon, -1.0f*MagnitudeVerti);
    } else if (LandedSpan >= 0.5f) {
      currentStage.transform.localPosition += new Vector3(-1.0f*TotalHorizon, TotalVerti);
      TotalHorizon = 0.0f;
      TotalVerti = 0.0f;
    }

    // Fly-away characters ride one unit above the stage's current height and drift with the
    // horizontal shake.
    LandingTransforms = FlyAway.GetComponentsInChildren<Transform>();
    foreach (Transform tr in LandingTransforms)
    {
      if (tr.gameObject.name.Contains("Chara")) {
        leftupPos.x = tr.position.x + MagnitudeHorizon;
        leftupPos.y = currentStage.transform.position.y + 1.0f;
        tr.position = leftupPos;
      }
    }

    LandingTransforms = Landing.GetComponentsInChildren<Transform>();
    // When only the Landing root remains and half a second has passed, "less" is turned back 1°,
    // the flag is set, the status becomes "Fly" and actions are handed out.
    if (LandingTransforms.Length <= 1 && LandedSpan > 0.5f) {
      moveStewards.transform.RotateAround(RotationPoint, rotateAxis, -1.0f);
      LandedFlg = true;
      LandedSpan = 0.0f;
      CurrentStatus = "Fly";
      SetFlyAway();
      TotalVerti = 0.0f;
      TotalHorizon = 0.0f;
    }
  }

  /// <summary>
  /// Gives each fly-away character a random action from 1 to 3. Actions 2 and 3 are counted, and
  /// any beyond five are forced to 1. Action 3 sorts at 990 and the others at 1010. The action is
  /// delivered through a SetStatus message.
  /// </summary>
  private void SetFlyAway() {
    GameObject FlyAway = GameObject.Find("FlyAway");
    Transform[] FlyAwayTransforms = FlyAway.GetComponentsInChildren<Transform>();

    int numOfSleepers = 0;
    foreach (Transform tr in FlyAwayTransforms)
    {
      if (tr.gameObject.name.Contains("Chara")) {
        int randAction = Random.Range(1, 4);
        if (randAction == 2 || randAction == 3) {
          numOfSleepers++;
        }
        if (numOfSleepers > 5) {
          numOfSleepers--;
          randAction = 1;
        }
        if (randAction == 3) {
          tr.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 990;
        } else {
          tr.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1010;
        }
        tr.SendMessage("SetStatus", randAction);
      }
    }
  }

  /// <summary>
  /// Puts the Landing group at FlyAway's pose and moves every "Steward" child of "over" into it.
  /// Each one gets the fall sprite and is renamed "LandingChara", which Landing matches on "Chara".
  /// Once "over" is empty, later calls only reset the counters.
  /// </summary>
  public void SetLanding() {
    GameObject FlyAway = GameObject.Find("FlyAway");
    GameObject Landing = GameObject.Find("Landing");
    Landing.transform.position = FlyAway.transform.position;
    Landing.transform.rotation = FlyAway.transform.rotation;

    GameObject overStewards = GameObject.Find("over");
    Transform[] overStewardTransforms = overStewards.GetComponentsInChildren<Transform>();
    TotalFlyAwayNumbers = overStewardTransforms.Length;
    FlyAwayNumbers = 0;    
    foreach (Transform sw in overStewardTransforms)
    {
      if (sw.gameObject.name.Contains("Steward")) {
        sw.transform.parent = Landing.transform;
        if (sw.gameObject.name.Contains("King")) {
          sw.gameObject.GetComponent<SpriteRenderer>().sprite = King_fall;
        } else {
          sw.gameObject.GetComponent<SpriteRenderer>().sprite = Steward_fall;
        }
        sw.gameObject.tag = "Landing";
        sw.gameObject.name = "LandingChara";
      }
    }
  }

  public bool CheckLandedFlg() {
    return LandedFlg;
  }

  public void InitLandedFlg() {
    LandedFlg = false;
  }

  public void ResetRotation () {
    GameObject Parent = GameObject.Find("Steward_parent");
    Parent.transform.rotation = Quaternion.identity;
  }

  /// <summary>
  /// Returns without acting when "less" holds exactly the clear count of characters; Length-1
  /// excludes the root. Otherwise every character gets status 4, joins FallDown with the fall
  /// sprite and sorts at 1001.
  /// </summary>
  public void FallDown() {
    Param Param = GameObject.Find("Param").GetComponent<Param>();
    GameObject moveStewards = GameObject.Find("less");
    GameObject FallDown = GameObject.Find("FallDown");
    Transform[] Stewards = moveStewards.GetComponentsInChildren<Transform>();
    if (Param.GetClearNum() == Stewards.Length - 1) {
      return;
    }
    foreach (Transform sw in Stewards)
    {
      if (sw.gameObject.name.Contains("Steward")) {
        sw.SendMessage("SetStatus", 4);
        sw.transform.parent = FallDown.transform;
        if (sw.gameObject.name.Contains("King")) {
          sw.gameObject.GetComponent<SpriteRenderer>().sprite = King_fall;
        } else {
          sw.gameObject.GetComponent<SpriteRenderer>().sprite = Steward_fall;
        }
        sw.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1001;
      }
    }

    // With more than one life left, the round resets after 2 seconds, together with a timer reset.
    // On the last life it resets after 0.6 seconds without resetting the timer.
    FallDownSpan += 1.0f * Time.deltaTime;
    if (Life.GetCurrent() > 1) {
      if (FallDownSpan > 2.0f) {
        Timer NumParam = GameObject.Find("Timer").GetComponent<Timer>();
        Life.Decrement();
        NumParam.Reset();
        CurrentStatus = "Wait";
        DestroyAll();
        Initialize();
        FallDownSpan = 0.0f;
      }
    } else {
      if (FallDownSpan > 0.6f) {
        Life.Decrement();
        CurrentStatus = "Wait";
        DestroyAll();
        Initialize();
        FallDownSpan = 0.0f;
      }
    }
  }

  /// <summary>
  /// Once the tilt reaches the fixed angle, "Collision" is chosen if at least clear-count
  /// characters are tagged, and "Fall" otherwise.
  /// </summary>
  public void CheckCollisionStatus() {
    Stage Stage = GameObject.Find("Stage").GetComponent<Stage>();
    Param Param = GameObject.Find("Param").GetComponent<Param>();
    GameObject[] Stewards = GameObject.FindGameObjectsWithTag("Steward");
    int stewards = Stewards.Length;
    float fixedAngle = Stage.GetFixedAngle();

    if (TotalTiltAngle >= fixedAngle) {
      if (Param.GetClearNum() <= stewards) {
        ChangeStewardTopSprite(Param.GetClearNum());
        CurrentStatus = "Collision";
        return;
      } else {
        CurrentStatus = "Fall";
        return;
      }
    }

    // Before that, the stage object is looked up by its index plus one, so index 0 finds "stage1".
    int stageListNum = Stage.GetStageNum();
    int stageNum = stageListNum + 1;
    string findStageName = "stage" + stageNum;
    GameObject currentStage = GameObject.Find(findStageName);
    bool linecast = false;

    Transform[] childTransform = currentStage.GetComponentsInChildren<Transform>();
    foreach (Transform tr in childTransform)
    {
      if (tr.gameObject.name == "LeftUp") {
        Vector2 start = new Vector2(tr.position.x, tr.position.y);
        // Casts 0.2 left and 0.2 up from "LeftUp" against StewardLayer. A hit only swaps the top
        // sprite and leaves the status unchanged.
        Vector2 end = new Vector2(tr.position.x - 0.2f, tr.position.y + 0.2f);
        linecast = Physics2D.Linecast(start, end, StewardLayer);
        if (linecast) {
          ChangeStewardTopSprite(Param.GetClearNum());
          return;
        }
      } 
    }
  }

  /// <summary>
  /// TopStewardNum is a one-based count, so a clear count of 5 changes AllStewards[4]; it must be
  /// at least 1.
  /// </summary>
  private void ChangeStewardTopSprite(int TopStewardNum) {
    if (AllStewards[TopStewardNum-1].name.Contains("King")) {
      AllStewards[TopStewardNum-1].GetComponent<SpriteRenderer>().sprite = King_top;
    } else {
      AllStewards[TopStewardNum-1].GetComponent<SpriteRenderer>().sprite = Steward_top;
    }
  }

  /// <summary>
  /// GetComponentsInChildren puts "less" itself at index 0, so child i pairs with recorded pose
  /// i-1. It returns early when there are no children or fewer children than StewardsNum.
  /// </summary>
  public void Swang() {
    Transform[] Stewards = GameObject.Find("less").GetComponentsInChildren<Transform>();
    if (Stewards.Length == 1) {
      return;
    }

    if (StewardsNum > Stewards.Length - 1) {
      return;
    }

    for (int i = 1; i < StewardsNum+1; ++i) {
      // Each call halves the remaining gap to the recorded x and to the recorded angle plus 2i
      // degrees, so a gap of 8 becomes 4 and then 2.
      SwangMove = (LocalStewardsGoal[i-1].x - Stewards[i].transform.localPosition.x) / 2.0f;
      SwangRot = (LocalStewardsGoalAngle[i-1].z + (i*2) - Stewards[i].transform.localEulerAngles.z) / 2.0f;
      Stewards[i].transform.localPosition += new Vector3(SwangMove, 0.0f, 0.0f);
      Stewards[i].transform.localEulerAngles += new Vector3(0.0f, 0.0f, SwangRot);
    }
  }

  public void CheckWaitingStatus() {
    Timer Timer = GameObject.Find("Timer").GetComponent<Timer>();
    if (Timer.Status() == "TimeOver") {
      CurrentStatus = "Rotation";
    }
  }

  public void CheckCollisionStructure() {
    GameObject overStewards = GameObject.Find("over");
    Transform[] overStewardTransforms = overStewards.GetComponentsInChildren<Transform>();
    // A length above 1 means "over" still has children beyond its own transform, which costs a
    // life and starts landing.
    if (overStewardTransforms.Length > 1) {
      CurrentStatus = "Landing";
      Life.Decrement();
    } else {
      CurrentStatus = "Transition";
    }
  }

  public void CheckTransitionStatus() {
    MainCamera MainCamera = GameObject.Find("MainCamera").GetComponent<MainCamera>();
    if (MainCamera.Status() == "Wait") {
      CurrentStatus = "Initialize";
    }
  }

  public void SetStewardInitPos(Vector3 pos) {
    Steward_init_pos = pos;
  }

  public void CheckSuccess() {
    Param Param = GameObject.Find("Param").GetComponent<Param>();
    Stage Stage = GameObject.Find("Stage").GetComponent<Stage>();
    GameObject moveStewards = GameObject.Find("less");
    Transform[] Stewards = moveStewards.GetComponentsInChildren<Transform>();
    if (!Stage.CheckFinishList()) {
      // Success means "less" holds no more characters than the clear count. It is checked only
      // while the stage's finish list check returns false.
      if (Param.GetClearNum() >= Stewards.Length - 1) {
        Stage.SetStageStatus(true);
        Stage.UpdateFinishList();
        Initialize();
      } else {
        Stage.SetStageStatus(false);
      }
    }
  }

  /// <summary>
  /// Once slot 0 exists, slot num sits 1.081 units per step above slot 0's goal, so num 3 is
  /// +3.243. Before that, the init position shifted 0.1 left is used, because MakeTower fills
  /// AllStewards[count] only after this call.
  /// </summary>
  private Vector3 GetStewardPosition(int num) {
    GameObject lastSteward = AllStewards[0];
    if (lastSteward) {
      Vector3 currentPosition = StewardsGoal[0];
      currentPosition.y += 1.081f * num;
      return currentPosition;
    } else {
      Vector3 initPosition = Steward_init_pos;
      initPosition.x -= 0.1f;
      return initPosition;
    }
  }

  /// <summary>
  /// The parent returns to the captured angle; if none was captured the angle is zero, giving
  /// identity. The characters are removed and the tilt, swing and pose-capture state are reset
  /// before returning to "Wait".
  /// </summary>
  public void Initialize() {
    GameObject Parent = GameObject.Find("Steward_parent");
    Parent.transform.rotation = Quaternion.Euler(FirstParentAngle);

    DestroyAll();
    IsFirstPoses = true;
    TotalTiltAngle = 0.0f;
    TempTiltAngle = 0.0f;
    StewardsNum = 0;
    SwangMove = 0.0f;
    SwangRot = 0.0f;
    RotateSpeed = 1.0f;
    FallDownSpeed = 0.0f;
    CurrentStatus = "Wait";
  }

  /// <summary>
  /// Reports whether any child of "less" has both "Steward" and "King" in its name.
  /// </summary>
  public bool ContainKing() {
    GameObject moveStewards = GameObject.Find("less");
    Transform[] Stewards = moveStewards.GetComponentsInChildren<Transform>();
    foreach (Transform sw in Stewards) {
      if (sw.gameObject.name.Contains("Steward") && sw.gameObject.name.Contains("King")) {
        return true;
      }
    }
    return false;
  }

  public void StartRotation() {
    CurrentStatus = "Rotation";
  }
}
