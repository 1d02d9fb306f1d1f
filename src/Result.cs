/*
 * Turns integer scores into digit sprites on four three-slot readouts in the scene: result, pause,
 * high score and in-game. On the result screen it also picks a message, face, balloon sprite and
 * voice by score band. Digits are placed with relative Translate and localScale changes, so every
 * draw depends on the slots first being put back to transforms captured earlier by a SetInit
 * method. DisplayResult and DisplayPause pair each restore with its draw, and Update redraws the
 * in-game readout whenever the stage-derived value rises. Slots are found by name with
 * GameObject.Find, so the scene must contain objects with exactly those names.
 */
using UnityEngine;

public class Result : MonoBehaviour {
    /// <summary>
    /// Numbers, HiScoreNumbers and GameScoreNumbers are indexed by digit value, so entry i must be
    /// the sprite for digit i. Each readout draws at most three digits from one array.
    /// </summary>
    public Sprite[] Numbers;
    public Sprite[] HiScoreNumbers;
    public Sprite[] GameScoreNumbers;
    /// <summary>
    /// Words, Faces and BalloonWords are indexed by the score band chosen in DisplayMessage. Words
    /// and Faces use entries 0 to 5, and BalloonWords uses 0 to 2.
    /// </summary>
    public Sprite[] Words;
    public Sprite[] Faces;
    public Sprite[] BalloonWords;
    Sprite[] BalloonReserve;
    SoundManager SoundManager;

    /// <summary>
    /// Result-readout slots and the transforms SetInit captured for them. Initialize writes these
    /// back before each draw so the shifts and shrinks from ResultToImage do not pile up across
    /// calls.
    /// </summary>
    GameObject LeftLeftNumObj;
    GameObject LeftNumObj;
    GameObject RightNumObj;
    Vector3 InitialPosLeftLeft;
    Vector3 InitialPosLeft;
    Vector3 InitialPosRight;
    Vector3 InitialScaleLeftLeft;
    Vector3 InitialScaleLeft;
    Vector3 InitialScaleRight;
    Vector3 InitialScaleLeftLeftPause;
    Vector3 InitialScaleLeftPause;
    Vector3 InitialScaleRightPause;

    /// <summary>
    /// High-score and pause slots with their captured positions and scales. SetInitForHiScore and
    /// SetInitForPause fill them, and both must run before DisplayPause, whose restore steps use
    /// these objects.
    /// </summary>
    GameObject HiLeftLeftNumObj;
    GameObject HiLeftNumObj;
    GameObject HiRightNumObj;
    GameObject PauseLeftLeftNumObj;
    GameObject PauseLeftNumObj;
    GameObject PauseRightNumObj;
    Vector3 HiInitialPosLeftLeft;
    Vector3 HiInitialPosLeft;
    Vector3 HiInitialPosRight;
    Vector3 HiInitialScaleLeftLeft;
    Vector3 HiInitialScaleLeft;
    Vector3 HiInitialScaleRight;
    Vector3 InitialPosLeftLeftPause;
    Vector3 InitialPosLeftPause;
    Vector3 InitialPosRightPause;

    /// <summary>
    /// In-game readout slots and the transform state SetInitForGame captures in Start;
    /// InitializeForGame restores it.
    /// </summary>
    GameObject GameLeftLeftNumObj;
    GameObject GameLeftNumObj;
    GameObject GameRightNumObj;
    Vector3 GameInitialPosLeftLeft;
    Vector3 GameInitialPosLeft;
    Vector3 GameInitialPosRight;
    Vector3 GameInitialScaleLeftLeft;
    Vector3 GameInitialScaleLeft;
    Vector3 GameInitialScaleRight;

    /// <summary>
    /// Local position the result face returns to before DisplayMessage applies its per-band offset.
    /// </summary>
    Vector3 FaceInitialPos;
    /// <summary>
    /// Set once the result slots' transforms have been captured. Later DisplayResult calls keep
    /// that first capture instead of recording transforms that are already shifted.
    /// </summary>
    bool flag;
    bool flagForPause;
    Stage Stage;
    /// <summary>
    /// Highest stage-derived value already drawn on the in-game readout; Update redraws only when
    /// the current value exceeds it.
    /// </summary>
    private int PrevScore;
    /// <summary>
    /// Lets the in-game single-digit and three-digit shifts apply once rather than on every redraw.
    /// Entering the two-digit range sets it back to true.
    /// </summary>
    bool isFirst = true;
    void Start () {
        BalloonReserve = new Sprite[3];
        BalloonReserve = BalloonWords;
        flag = false;
        flagForPause = false;

        // Looks up SoundManager and Stage by name, draws 0 on the in-game readout and then
        // captures that readout's transforms. Because the 0 is drawn while isFirst is still true,
        // the captured right-slot position already includes its 0.02 left shift.
        SoundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        Stage = GameObject.Find("Stage").GetComponent<Stage>();
        PrevScore = 0;

        ResultToImageForGameScore(0);
        SetInitForGame();
        FaceInitialPos = new Vector3(74.54241f, 13.96045f, -3.664255f);
    }

    void Update()
    {


        // The in-play value is the stage number minus one; for example, stage 5 shows 4.
        int Num = Stage.GetStageNum() - 1 ;

        // Redraws only while the game runs unpaused and the value has risen. A lower value is not
        // drawn until InitializeForGame resets PrevScore to 0.
        if (Stage.isGameStarted() && !GameController.Pause && PrevScore < Num)
        {

            ResultToImageForGameScore(Num);
            PrevScore = Num;
        }
    }

    /// <summary>
    /// Draws the score on the result slots: one digit goes on the right slot, two digits on the
    /// left and right slots, and three digits on all three. It only moves and rescales relative to
    /// the current transforms, so callers must restore the slots first, as DisplayResult does
    /// through Initialize.
    /// </summary>
    public void ResultToImage(int score)
    {
        // All three slots are blanked first so digits from an earlier, longer score do not stay
        // visible.
        GameObject.Find("RightScoreNum").GetComponent<SpriteRenderer>().sprite = null;
        GameObject.Find("LeftScoreNum").GetComponent<SpriteRenderer>().sprite = null;
        GameObject.Find("LeftLeftScoreNum").GetComponent<SpriteRenderer>().sprite = null;

        if (score < 10)
        {
            GameObject.Find("RightScoreNum").GetComponent<SpriteRenderer>().sprite = Numbers[score];
            // A lone digit is nudged 0.09 to the left.
            GameObject.Find("RightScoreNum").transform.Translate(-0.09f, 0.0f, 0.0f);
        }
        else if (10 <= score && score < 100)
        {
            // Example: 47 gives tens 4 and units 47 - 40 = 7.
            int numtensdigit = score / 10;
            int numunitsdigit = score - numtensdigit * 10;
            GameObject.Find("LeftScoreNum").GetComponent<SpriteRenderer>().sprite = Numbers[numtensdigit];
            GameObject.Find("RightScoreNum").GetComponent<SpriteRenderer>().sprite = Numbers[numunitsdigit];
        }
        else if (100 <= score)
        {
            // Example: 237 gives hundreds 2, tens (237 - 200) / 10 = 3, and units 237 - 30 - 200 =
            // 7.
            int num100digit = score / 100;
            int num10digit = (score - num100digit * 100) / 10;
            int num1digit = score - num10digit * 10 - num100digit * 100;
            GameObject LeftLeftNumObj = GameObject.Find("LeftLeftScoreNum");
            GameObject LeftNumObj = GameObject.Find("LeftScoreNum");
            GameObject RightNumObj = GameObject.Find("RightScoreNum");

            LeftLeftNumObj.GetComponent<SpriteRenderer>().sprite = Numbers[num100digit];
            LeftNumObj.GetComponent<SpriteRenderer>().sprite = Numbers[num10digit];
            RightNumObj.GetComponent<SpriteRenderer>().sprite = Numbers[num1digit];
            // Three digits are shrunk to 0.7 and then 0.9 of their current scale, 0.63 overall.
            // The middle and right digits are also moved right by 0.09 and 0.03.
            LeftLeftNumObj.transform.localScale = LeftLeftNumObj.transform.localScale * 7f / 10f;
            LeftNumObj.transform.localScale = LeftNumObj.transform.localScale * 7f / 10f;
            RightNumObj.transform.localScale = RightNumObj.transform.localScale * 7f / 10f;
            LeftNumObj.transform.Translate(0.09f, 0.0f, 0.0f);
            RightNumObj.transform.Translate(0.03f, 0.0f, 0.0f);

            LeftLeftNumObj.transform.localScale *= 0.9f;
            LeftNumObj.transform.localScale *= 0.9f;
            RightNumObj.transform.localScale *= 0.9f;
        }
    }

    /// <summary>
    /// Picks the result message, face, balloon and voice from bands 15 wide. Up to 15 gives index
    /// 0, 16–30 index 1, 31–45 index 2, 46–60 index 3, 61–75 index 4 and above 75 index 5. The
    /// balloon index is 0 up to 45, 1 for 46–75 and 2 above that, and the voice index stops rising
    /// at 2 from 31 on. Example: 50 selects Words[3], Faces[3], BalloonWords[1] and voice 2, and
    /// lifts the face by 0.01.
    /// </summary>
    public void DisplayMessage(int score)
    {
        SpriteRenderer render = GameObject.Find("Words Variable").GetComponent<SpriteRenderer>();
        SpriteRenderer faceRender = GameObject.Find("Face Variable").GetComponent<SpriteRenderer>();
        SpriteRenderer BalloonRender = GameObject.Find("BalloonWords Variable").GetComponent<SpriteRenderer>();
        Transform faceTrans = GameObject.Find("Face Variable").GetComponent<Transform>();
        // The face is reset before the band offset so that Translate calls from earlier results do
        // not accumulate.
        faceTrans.localPosition = FaceInitialPos;
        SoundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        if (score <= 15)
        {
            render.sprite = Words[0];
            faceRender.sprite = Faces[0];
            BalloonRender.sprite = BalloonWords[0];
            SoundManager.ResultVoiceSwitcher(0);
        }
        else if (15 < score && score <= 30)
        {
            render.sprite = Words[1];
            faceRender.sprite = Faces[1];
            BalloonRender.sprite = BalloonWords[0];
            SoundManager.ResultVoiceSwitcher(1);

        }
        else if (30 < score && score <= 45)
        {
            render.sprite = Words[2];
            faceRender.sprite = Faces[2];
            BalloonRender.sprite = BalloonWords[0];
            SoundManager.ResultVoiceSwitcher(2);

        }
        else if (45 < score && score <= 60)
        {
            render.sprite = Words[3];
            faceRender.sprite = Faces[3];
            faceTrans.Translate(0.0f, 0.01f, 0.0f);
            BalloonRender.sprite = BalloonWords[1];
            SoundManager.ResultVoiceSwitcher(2);

        }
        else if (60 < score && score <= 75)
        {
            render.sprite = Words[4];
            faceRender.sprite = Faces[4];
            faceTrans.Translate(0.0f, 0.005f, 0.0f);
            BalloonRender.sprite = BalloonWords[1];
            SoundManager.ResultVoiceSwitcher(2);

        }
        else if (75 < score)
        {
            render.sprite = Words[5];
            faceRender.sprite = Faces[5];
            faceTrans.Translate(0.01f, -0.043f, 0.0f);
            BalloonRender.sprite = BalloonWords[2];
            SoundManager.ResultVoiceSwitcher(2);

        }
    }

    /// <summary>
    /// Captures the result-slot transforms on the first call only, then restores them, draws the
    /// digits and shows the message. The restore must come before ResultToImage because that method
    /// works relative to the current transforms.
    /// </summary>
    public void DisplayResult(int score)
    {
        if (flag == false)
        {
            SetInit();
            flag = true;
        }
        Initialize();
        ResultToImage(score);
        DisplayMessage(score);
    }

    /// <summary>
    /// Records the result slots' current world positions and local scales as the baseline
    /// Initialize restores to.
    /// </summary>
    public void SetInit()
    {
        LeftLeftNumObj = GameObject.Find("LeftLeftScoreNum");
        LeftNumObj = GameObject.Find("LeftScoreNum");
        RightNumObj = GameObject.Find("RightScoreNum");

        InitialPosLeftLeft = LeftLeftNumObj.transform.position;
        InitialPosLeft = LeftNumObj.transform.position;
        InitialPosRight = RightNumObj.transform.position;
        InitialScaleLeftLeft = LeftLeftNumObj.transform.localScale;
        InitialScaleLeft = LeftNumObj.transform.localScale;
        InitialScaleRight = RightNumObj.transform.localScale;
    }

    /// <summary>
    /// Same capture for the pause slots; InitializeForPause needs it to have run first.
    /// </summary>
    public void SetInitForPause()
    {
        PauseLeftLeftNumObj = GameObject.Find("PauseLeftLeftScoreNum");
        PauseLeftNumObj = GameObject.Find("PauseLeftScoreNum");
        PauseRightNumObj = GameObject.Find("PauseRightScoreNum");

        InitialPosLeftLeftPause = PauseLeftLeftNumObj.transform.position;
        InitialPosLeftPause = PauseLeftNumObj.transform.position;
        InitialPosRightPause = PauseRightNumObj.transform.position;
        InitialScaleLeftLeftPause = PauseLeftLeftNumObj.transform.localScale;
        InitialScaleLeftPause = PauseLeftNumObj.transform.localScale;
        InitialScaleRightPause = PauseRightNumObj.transform.localScale;
    }

    void InitializeForPause()
    {
        PauseLeftLeftNumObj.transform.position = InitialPosLeftLeftPause;
        PauseLeftNumObj.transform.position = InitialPosLeftPause;
        PauseRightNumObj.transform.position = InitialPosRightPause;
        PauseLeftLeftNumObj.transform.localScale = InitialScaleLeftLeftPause;
        PauseLeftNumObj.transform.localScale = InitialScaleLeftPause;
        PauseRightNumObj.transform.localScale = InitialScaleRightPause;
    }

    /// <summary>
    /// Finds the result slots by name again, then writes back the baseline SetInit recorded.
    /// </summary>
    void Initialize()
    {
        LeftLeftNumObj = GameObject.Find("LeftLeftScoreNum");
        LeftNumObj = GameObject.Find("LeftScoreNum");
        RightNumObj = GameObject.Find("RightScoreNum");
        LeftLeftNumObj.transform.position = InitialPosLeftLeft;
        LeftNumObj.transform.position = InitialPosLeft;
        RightNumObj.transform.position = InitialPosRight;
        LeftLeftNumObj.transform.localScale = InitialScaleLeftLeft;
        LeftNumObj.transform.localScale = InitialScaleLeft;
        RightNumObj.transform.localScale = InitialScaleRight;
    }

    /// <summary>
    /// Restores the pause and high-score slots, then draws both numbers. SetInitForPause and
    /// SetInitForHiScore must have been called earlier, since the restore steps dereference the
    /// objects they store.
    /// </summary>
    public void DisplayPause(int score, int HiScore)
    {
        InitializeForPause();
        InitializeForHiScore();
        ResultToImageForPause(score);
        ResultToImageForHiScore(HiScore);
    }

    /// <summary>
    /// Captures the high-score slots' baseline positions and scales for InitializeForHiScore.
    /// </summary>
    public void SetInitForHiScore()
    {
        HiLeftLeftNumObj = GameObject.Find("HiLeftLeftScoreNum");
        HiLeftNumObj = GameObject.Find("HiLeftScoreNum");
        HiRightNumObj = GameObject.Find("HiRightScoreNum");

        HiInitialPosLeftLeft = HiLeftLeftNumObj.transform.position;
        HiInitialPosLeft = HiLeftNumObj.transform.position;
        HiInitialPosRight = HiRightNumObj.transform.position;
        HiInitialScaleLeftLeft = HiLeftLeftNumObj.transform.localScale;
        HiInitialScaleLeft = HiLeftNumObj.transform.localScale;
        HiInitialScaleRight = HiRightNumObj.transform.localScale;
    }

    void InitializeForHiScore()
    {
        HiLeftLeftNumObj.transform.position = HiInitialPosLeftLeft;
        HiLeftNumObj.transform.position = HiInitialPosLeft;
        HiRightNumObj.transform.position = HiInitialPosRight;
        HiLeftLeftNumObj.transform.localScale = HiInitialScaleLeftLeft;
        HiLeftNumObj.transform.localScale = HiInitialScaleLeft;
        HiRightNumObj.transform.localScale = HiInitialScaleRight;
    }

    public void SetInitForGame()
    {
        GameLeftLeftNumObj = GameObject.Find("GameLeftLeftScoreNum");
        GameLeftNumObj = GameObject.Find("GameLeftScoreNum");
        GameRightNumObj = GameObject.Find("GameRightScoreNum");

        GameInitialPosLeftLeft = GameLeftLeftNumObj.transform.position;
        GameInitialPosLeft = GameLeftNumObj.transform.position;
        GameInitialPosRight = GameRightNumObj.transform.position;
        GameInitialScaleLeftLeft = GameLeftLeftNumObj.transform.localScale;
        GameInitialScaleLeft = GameLeftNumObj.transform.localScale;
        GameInitialScaleRight = GameRightNumObj.transform.localScale;
    }

    /// <summary>
    /// Sets PrevScore to 0 so Update redraws as soon as the stage-derived value rises above 0
    /// again. It then draws 0 and restores the in-game slots to their captured positions and
    /// scales.
    /// </summary>
    public void InitializeForGame()
    {
        PrevScore = 0;
        ResultToImageForGameScore(0);
        GameLeftLeftNumObj.transform.position = GameInitialPosLeftLeft;
        GameLeftNumObj.transform.position = GameInitialPosLeft;
        GameRightNumObj.transform.position = GameInitialPosRight;
        GameLeftLeftNumObj.transform.localScale = GameInitialScaleLeftLeft;
        GameLeftNumObj.transform.localScale = GameInitialScaleLeft;
        GameRightNumObj.transform.localScale = GameInitialScaleRight;
    }



    /// <summary>
    /// Uses the same digit layout as ResultToImage on the pause slots, except that a lone digit
    /// moves 0.04 left instead of 0.09.
    /// </summary>
    public void ResultToImageForPause(int score)
    {
        GameObject.Find("PauseRightScoreNum").GetComponent<SpriteRenderer>().sprite = null;
        GameObject.Find("PauseLeftScoreNum").GetComponent<SpriteRenderer>().sprite = null;
        GameObject.Find("PauseLeftLeftScoreNum").GetComponent<SpriteRenderer>().sprite = null;

        if (score < 10)
        {
            GameObject.Find("PauseRightScoreNum").GetComponent<SpriteRenderer>().sprite = Numbers[score];
            GameObject.Find("PauseRightScoreNum").transform.Translate(-0.04f, 0.0f, 0.0f);
        }
        else if (10 <= score && score < 100)
        {
            int numtensdigit = score / 10;
            int numunitsdigit = score - numtensdigit * 10;
            GameObject.Find("PauseLeftScoreNum").GetComponent<SpriteRenderer>().sprite = Numbers[numtensdigit];
            GameObject.Find("PauseRightScoreNum").GetComponent<SpriteRenderer>().sprite = Numbers[numunitsdigit];
        }
        else if (100 <= score)
        {
            int num100digit = score / 100;
            int num10digit = (score - num100digit * 100) / 10;
            int num1digit = score - num10digit * 10 - num100digit * 100;
            GameObject LeftLeftNumObj = GameObject.Find("PauseLeftLeftScoreNum");
            GameObject LeftNumObj = GameObject.Find("PauseLeftScoreNum");
            GameObject RightNumObj = GameObject.Find("PauseRightScoreNum");

            LeftLeftNumObj.GetComponent<SpriteRenderer>().sprite = Numbers[num100digit];
            LeftNumObj.GetComponent<SpriteRenderer>().sprite = Numbers[num10digit];
            RightNumObj.GetComponent<SpriteRenderer>().sprite = Numbers[num1digit];
            LeftLeftNumObj.transform.localScale = LeftLeftNumObj.transform.localScale * 7f / 10f;
            LeftNumObj.transform.localScale = LeftNumObj.transform.localScale * 7f / 10f;
            RightNumObj.transform.localScale = RightNumObj.transform.localScale * 7f / 10f;
            LeftNumObj.transform.Translate(0.09f, 0.0f, 0.0f);
            RightNumObj.transform.Translate(0.03f, 0.0f, 0.0f);

            LeftLeftNumObj.transform.localScale *= 0.9f;
            LeftNumObj.transform.localScale *= 0.9f;
            RightNumObj.transform.localScale *= 0.9f;
        }
    }

    /// <summary>
    /// Draws into the high-score slots from HiScoreNumbers with the ResultToImage layout, setting
    /// sprites only on the slots the digit count uses.
    /// </summary>
    public void ResultToImageForHiScore(int score)
    {

        if (score < 10)
        {
            GameObject.Find("HiRightScoreNum").GetComponent<SpriteRenderer>().sprite = HiScoreNumbers[score];
            GameObject.Find("HiRightScoreNum").transform.Translate(-0.09f, 0.0f, 0.0f);
        }
        else if (10 <= score && score < 100)
        {
            int numtensdigit = score / 10;
            int numunitsdigit = score - numtensdigit * 10;
            GameObject.Find("HiLeftScoreNum").GetComponent<SpriteRenderer>().sprite = HiScoreNumbers[numtensdigit];
            GameObject.Find("HiRightScoreNum").GetComponent<SpriteRenderer>().sprite = HiScoreNumbers[numunitsdigit];
        }
        else if (100 <= score)
        {
            int num100digit = score / 100;
            int num10digit = (score - num100digit * 100) / 10;
            int num1digit = score - num10digit * 10 - num100digit * 100;
            GameObject LeftLeftNumObj = GameObject.Find("HiLeftLeftScoreNum");
            GameObject LeftNumObj = GameObject.Find("HiLeftScoreNum");
            GameObject RightNumObj = GameObject.Find("HiRightScoreNum");

            LeftLeftNumObj.GetComponent<SpriteRenderer>().sprite = HiScoreNumbers[num100digit];
            LeftNumObj.GetComponent<SpriteRenderer>().sprite = HiScoreNumbers[num10digit];
            RightNumObj.GetComponent<SpriteRenderer>().sprite = HiScoreNumbers[num1digit];
            LeftLeftNumObj.transform.localScale = LeftLeftNumObj.transform.localScale * 7f / 10f;
            LeftNumObj.transform.localScale = LeftNumObj.transform.localScale * 7f / 10f;
            RightNumObj.transform.localScale = RightNumObj.transform.localScale * 7f / 10f;
            LeftNumObj.transform.Translate(0.09f, 0.0f, 0.0f);
            RightNumObj.transform.Translate(0.03f, 0.0f, 0.0f);

            LeftLeftNumObj.transform.localScale *= 0.9f;
            LeftNumObj.transform.localScale *= 0.9f;
            RightNumObj.transform.localScale *= 0.9f;
        }
    }

    /// <summary>
    /// Draws the in-game readout from GameScoreNumbers, returning after the blanking step when that
    /// array is null. For a single digit it also skips drawing when the array is empty. The
    /// single-digit shift (0.02 left) and the three-digit shifts (0.44 and 0.42 right on the middle
    /// and right slots) are guarded by isFirst, so repeated redraws within one digit range do not
    /// keep moving the slots.
    /// </summary>
    public void ResultToImageForGameScore(int score)
    {
        GameObject.Find("GameRightScoreNum").GetComponent<SpriteRenderer>().sprite = null;
        GameObject.Find("GameLeftScoreNum").GetComponent<SpriteRenderer>().sprite = null;
        GameObject.Find("GameLeftLeftScoreNum").GetComponent<SpriteRenderer>().sprite = null;

        if (score < 10)
        {
            if (GameScoreNumbers == null)
                return;
            if (GameScoreNumbers.Length > 0)
            {
                GameObject.Find("GameRightScoreNum").GetComponent<SpriteRenderer>().sprite = GameScoreNumbers[score];
                if (isFirst)
                {
                    GameObject.Find("GameRightScoreNum").transform.Translate(-0.02f, 0.0f, 0.0f);
                    isFirst = false;
                }

            }

        }
        else if (10 <= score && score < 100)
        {
            isFirst = true;
            if (GameScoreNumbers == null)
                return;
            int numtensdigit = score / 10;
            int numunitsdigit = score - numtensdigit * 10;
            GameObject.Find("GameLeftScoreNum").GetComponent<SpriteRenderer>().sprite = GameScoreNumbers[numtensdigit];
            GameObject.Find("GameRightScoreNum").GetComponent<SpriteRenderer>().sprite = GameScoreNumbers[numunitsdigit];
        }
        else if (100 <= score)
        {
            if (GameScoreNumbers == null)
                return;
            int num100digit = score / 100;
            int num10digit = (score - num100digit * 100) / 10;
            int num1digit = score - num10digit * 10 - num100digit * 100;
            GameObject LeftLeftNumObj = GameObject.Find("GameLeftLeftScoreNum");
            GameObject LeftNumObj = GameObject.Find("GameLeftScoreNum");
            GameObject RightNumObj = GameObject.Find("GameRightScoreNum");

            LeftLeftNumObj.GetComponent<SpriteRenderer>().sprite = GameScoreNumbers[num100digit];
            LeftNumObj.GetComponent<SpriteRenderer>().sprite = GameScoreNumbers[num10digit];
            RightNumObj.GetComponent<SpriteRenderer>().sprite = GameScoreNumbers[num1digit];

            if (isFirst)
            {
                LeftNumObj.transform.Translate(0.44f, 0.0f, 0.0f);
                RightNumObj.transform.Translate(0.42f, 0.0f, 0.0f);
                isFirst = false;
            }


        }
    }
}
