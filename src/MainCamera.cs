/*
 * Moves the camera between stages with a two-state cycle, "Wait" and "Moving", driven each frame
 * by MainCameraController. CheckWaitingStatus switches to "Moving" once Steward reports flight or
 * landing. MoveToNextStage then waits 0.4 s and steps the camera and Display together toward the
 * stage centre, while background layers drift left for parallax. On "ChangeStage" the move also
 * waits until the background panel has slid past, using panels that Loop creates and renames.
 * Start records the starting positions, and Initialize restores them.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    private float GoPoint;

    /// <summary>
    /// Captured once in Start; Initialize puts the camera, Display and BackgroundObject back to
    /// these.
    /// </summary>
    private Vector3 InitialPos;
    private Vector3 BgInitialPos;
    private Vector3 BgObjsInitialPos;
    /// <summary>
    /// Either "Wait" or "Moving"; MainCameraController chooses which method to call from this
    /// value.
    /// </summary>
    private string CurrentStatus;
    
    /// <summary>
    /// Seconds spent in "Moving". It is reset to 0 whenever a move completes, so every move waits
    /// 0.4 s again.
    /// </summary>
    private float DelayTime;
    /// <summary>
    /// In "ChangeStage" the move ends only in a frame where both this flag and BgTransition are
    /// true; CameraTransition stays true once set until that happens or Initialize runs.
    /// </summary>
    private bool CameraTransition = false;
    private bool BgTransition = false;

    /// <summary>
    /// Filled by CheckBGobj with the two decorative children ordered by world x.
    /// </summary>
    private GameObject BgObjLeft;
    private GameObject BgObjRight;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        InitialPos = this.transform.position;
        GameObject GroundObj = GameObject.Find("Display");
        BgInitialPos = GroundObj.transform.position;
        // Stored as a local position, so the restore in Initialize is relative to the parent of
        // BackgroundObject.
        this.BgObjsInitialPos = GameObject.Find("BackgroundObject").transform.localPosition;

        this.CurrentStatus = "Wait";
    }

    public void CheckWaitingStatus()
    {
        //Check Steward's status according to CameraSkip button
        Steward StewardScript = GameObject.Find("Steward").GetComponent<Steward>();
        // Any of these three states starts the move; the next frame the controller calls
        // MoveToNextStage instead.
        if (StewardScript.Status() == "Fly" || StewardScript.Status() == "Transition" || StewardScript.Status() == "Landed")
        {
            this.CurrentStatus = "Moving";
        }
    }

    public void MoveToNextStage()
    {
        Stage Stage = GameObject.Find("Stage").GetComponent<Stage>();
        GameObject GroundObj = GameObject.Find("Display");
        GameObject BgSprite = GameObject.Find("BackgroundSprite");
        GameObject CurrentBgSprite = GameObject.Find("CurrentBgSprite");

        GameObject PastBgSprite = GameObject.Find("PastBgSprite");
        GameObject BgObject = GameObject.Find("BackgroundObject");

        // Time.deltaTime makes this real seconds, but every Translate below is a fixed distance
        // per frame.
        this.DelayTime += 1.0f * Time.deltaTime;

        if (DelayTime > 0.4f) //waiting time for arrival of princess
        {
            // "Transition" moves only the camera and parallax layers; "ChangeStage" also slides
            // the background panel out of view.
            if (Stage.Status() == "Transition")//Time to move
            {
                Vector2 CenterPos = Stage.GetCenterPosition();
                // The target height is 4 units above the stage centre.
                CenterPos.y += 4.0f; 
                float expectedDbulPos = -0.02f;
				float expectedBgPos = -0.1f;

                //Using hard coding for debugging
                if (Stage.GetStageNum() < Stage.STAGE_UNIT * 2)
                {
                    if(Stage.GetStageNum() > Stage.STAGE_UNIT)
                        expectedBgPos = -0.1f;

                    // The camera steps 0.4 right per frame until its x passes the centre. For
                    // example, a gap of 2.0 takes about 5 to 6 frames.
                    if (this.transform.position.x <= CenterPos.x)	//the part for moving
                    {
                        // The 0.15 vertical step is smaller than the 0.3 dead band, so y settles
                        // inside the band without swinging back and forth.
                        if (Mathf.Abs(CenterPos.y - this.transform.position.y) > 0.3f)
                        {
                            if (CenterPos.y - this.transform.position.y < 0)
                            {
                                this.transform.Translate(0.4f, -0.15f, 0);
                                // Display moves by exactly the camera step, so anything under it
                                // keeps its place on screen.
                                GroundObj.transform.Translate(0.4f, -0.15f, 0);
                            }
                            else
                            {
                                this.transform.Translate(0.4f, 0.15f, 0);
                                GroundObj.transform.Translate(0.4f, 0.15f, 0);
                            }
                        }
                        else
                        {
                            this.transform.Translate(0.4f, 0f, 0);
                            GroundObj.transform.Translate(0.4f, 0f, 0);
                        }

                        // The small negative steps make BackgroundSprite and BackgroundObject fall
                        // behind the camera at different rates, which is the parallax.
                        BgSprite.transform.Translate(expectedDbulPos, 0, 0);
                        BgObject.transform.Translate(expectedBgPos, 0, 0);
                    }
                    else		//move time is over
                    {
                        // The move is finished: return to "Wait" and restart the 0.4 s delay for
                        // the next move.
                        this.CurrentStatus = "Wait";	//If move state is over, change current status
                        DelayTime = 0;
                    }

                }
                else
                {
                    // CurrentBgSprite exists only after Loop has spawned and renamed a panel.
                    // Until then this frame does nothing, but DelayTime keeps growing.
                    if (CurrentBgSprite == null)
                        return;
                    expectedBgPos = -0.1f;

                    if (this.transform.position.x <= CenterPos.x)	//the part for moving
                    {
                        // Here the dead band is 1 unit and the steps are uneven: 0.05 going down
                        // and 0.12 going up.
                        if (Mathf.Abs(CenterPos.y - this.transform.position.y) > 1f)
                        {
                            if (CenterPos.y - this.transform.position.y < 0)
                            {
                                this.transform.Translate(0.4f, -0.05f, 0);
                                GroundObj.transform.Translate(0.4f, -0.05f, 0);
                            }
                            else
                            {
                                this.transform.Translate(0.4f, 0.12f, 0);
                                GroundObj.transform.Translate(0.4f, 0.12f, 0);
                            }
                        }
                        else
                        {
                            this.transform.Translate(0.4f, 0f, 0);
                            GroundObj.transform.Translate(0.4f, 0f, 0);
                        }
                        CurrentBgSprite.transform.Translate(expectedDbulPos, 0, 0);
                        BgObject.transform.Translate(expectedBgPos, 0, 0);

                    }
                    else		//move time is over
                    {
                        this.CurrentStatus = "Wait";	//If move state is over, change current status
                        DelayTime = 0;
                    }
                }
            }
            else if (Stage.Status() == "ChangeStage")
            {
                Vector2 CenterPos = Stage.GetCenterPosition();
				if (Stage.GetStageNum() < Stage.STAGE_UNIT * 2)
                {
                    // bgEdgePos is the panel x plus half of its four-part width. For example, x =
                    // 10 and size = 40 give 30.
                    float bgSize = BgSprite.GetComponent<Switcher>().GetFullImageSize();
                    float bgEdgePos = BgSprite.transform.position.x + (bgSize / 2.0f);

					//change object background
					CheckBGobj();
					BgObjLeft.transform.Translate(new Vector3(-0.4f, 0,0));
					BgObjRight.transform.Translate(new Vector3(-0.4f, 0,0));
					float expectedBgPos = -0.2f;

                    if (this.transform.position.x <= CenterPos.x)	//the part for moving
                    {
                        // There is no dead band in this branch; y steps by 0.05 every frame until
                        // the x target is reached.
                        if (CenterPos.y - this.transform.position.y < 0)
                        {
                            this.transform.Translate(0.4f, -0.05f, 0);
                            GroundObj.transform.Translate(0.4f, -0.05f, 0);
                            BgObject.transform.Translate(expectedBgPos, 0, 0);
                        }
                        else
                        {
                            this.transform.Translate(0.4f, 0.05f, 0);
                            GroundObj.transform.Translate(0.4f, 0.05f, 0);
							BgObject.transform.Translate(expectedBgPos, 0, 0);
                        }
                    }
                    else		//move time is over
                    {
                        CameraTransition = true;
                    }
                    // While the camera is less than 1 unit past the panel edge (including still
                    // before it), the panel slides 0.7 left per frame. For example, with the
                    // camera at 31.5 and the edge at 30, the gap of 1.5 marks the background as
                    // done.
                    if(this.transform.position.x - bgEdgePos < 1.0f)
                    {
                        BgSprite.transform.Translate(-0.7f, 0, 0);
                        BgTransition = false;
                    }else
                    {
                        BgTransition = true;
                    }

                    // Both flags are cleared together so the next "ChangeStage" starts from false.
                    if (CameraTransition && BgTransition)
                    {
                        this.CurrentStatus = "Wait";	//If move state is over, change current status
                        DelayTime = 0;
                        CameraTransition = false;
                        BgTransition = false;
                    }

                }
                else
                {
                    // Loop sets CanSpawnPanel to false after it has spawned CurrentBgSprite and renamed the
                    // old panel PastBgSprite. Until then this branch does nothing and the move
                    // waits.
                    if (!Loop.CanSpawnPanel)
                    {
                        float bgSize = CurrentBgSprite.GetComponent<Switcher>().GetFullImageSize();
                        float bgEdgePos = CurrentBgSprite.transform.position.x + (bgSize / 2.0f);

                        float expectedBgPos = -0.2f;

                        if (this.transform.position.x <= CenterPos.x)	//the part for moving
                        {
                            if (CenterPos.y - this.transform.position.y < 0)
                            {
                                this.transform.Translate(0.4f, -0.05f, 0);
                                GroundObj.transform.Translate(0.4f, -0.05f, 0);
                                BgObject.transform.Translate(expectedBgPos, 0, 0);
                            }
                            else
                            {
                                this.transform.Translate(0.4f, 0.05f, 0);
                                GroundObj.transform.Translate(0.4f, 0.05f, 0);
                                BgObject.transform.Translate(expectedBgPos, 0, 0);
                            }
                        }
                        else		//move time is over
                        {
                            CameraTransition = true;
                        }
                        if (this.transform.position.x - bgEdgePos < 1.0f)
                        {
                            // Both panels move by the same 0.9 so they stay joined edge to edge
                            // while they slide.
                            CurrentBgSprite.transform.Translate(-0.9f, 0, 0);
                            PastBgSprite.transform.Translate(-0.9f, 0, 0);
                            BgTransition = false;
                        }
                        else
                        {
                            BgTransition = true;
                        }

                        if (CameraTransition && BgTransition)
                        {
                            this.CurrentStatus = "Wait";	//If move state is over, change current status
                            DelayTime = 0;
                            CameraTransition = false;
                            BgTransition = false;
                            // The old panel is removed only after the camera and the panels have
                            // both finished.
                            Destroy(PastBgSprite);

                        }
                    }
                }
            }
        }
    }

    public string Status()
    {
        return this.CurrentStatus;
    }

    /// <summary>
    /// Restores the camera and Display to their recorded positions with z forced to 0. GameScoreNum
    /// keeps its x and y and only has its z zeroed.
    /// </summary>
    public void Initialize()
    {
        this.transform.position = this.InitialPos;
        GameObject GroundObj = GameObject.Find("Display");
        GameObject DisplayScoreObj = GameObject.Find("GameScoreNum");
        Vector3 temp1 = this.BgInitialPos;
        Vector3 temp2 = DisplayScoreObj.transform.position;

        temp1.z = 0;
        temp2.z = 0;

        GroundObj.transform.position = temp1;
        DisplayScoreObj.transform.position = temp2;
        GameObject.Find("BackgroundObject").transform.localPosition = this.BgObjsInitialPos;

        this.DelayTime = 0;
        this.CameraTransition = false;
        this.BgTransition = false;
        this.CurrentStatus = "Wait";
    }

	/// <summary>
	/// Orders ChildObj1 and ChildObj2 by world x into BgObjLeft and BgObjRight. When the x values
	/// are equal, ChildObj2 counts as left.
	/// </summary>
	public void CheckBGobj(){
		GameObject objChild1 = GameObject.Find("ChildObj1");
		GameObject objChild2 = GameObject.Find("ChildObj2");

		if(objChild1.transform.position.x < objChild2.transform.position.x){
			BgObjLeft = objChild1;
			BgObjRight = objChild2;
		}
		else
		{
			BgObjLeft = objChild2;
			BgObjRight = objChild1;
		}


	}

}
