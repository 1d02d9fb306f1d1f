/*
 * Shows a result pop-up by comparing a target count from Param with the number of objects tagged
 * Steward. For the outcome, it fills sprite slots, plays sounds and starts RewardAnim. IsPopUp
 * makes PopUp act once until InitPopUpChecker clears it, and CancelPopUp can block it in advance.
 * TimeReseterFromAnim then asks Stage whether the game is over and resets the timer when RemainNum
 * is zero or negative.
 */
using UnityEngine;

public class Reward : MonoBehaviour {
    public Sprite ButlerIcon;
    
    public Sprite ButlerMinus;

    public Sprite[] ButlerNum;

    public Sprite[] Figure;

    public Sprite[] PekeNumber;

    public Sprite[] TriNumber;

    public Sprite[] Words;

    public Sprite PekeWordsWithNum;

    public Sprite TriWordsWithNum;

    /// <summary>
    /// Renderers found by name in Start; InitSprite blanks all of them so each pop-up starts empty.
    /// </summary>
    private SpriteRenderer ButlerIconRender;

    private SpriteRenderer ButlerMinusRender;

    private SpriteRenderer ButlerNumRender;

    private SpriteRenderer FigureRender;

    private SpriteRenderer PekeNumberRender;

    private SpriteRenderer PekeWordsWithNumRender;

    private SpriteRenderer TriNumberRender;

    private SpriteRenderer TriWordsWithNumRender;

    private SpriteRenderer PittariRender;

    private SpriteRenderer WordsRender;

    private SpriteRenderer AgainRender;

    private GameObject Again;

    private Life Life;

    private Timer Timer;

    /// <summary>
    /// Target count minus tagged objects at the last PopUp. Zero means they are equal, positive
    /// means fewer tagged objects than the target, and negative means more.
    /// </summary>
    private int RemainNum;

    private bool IsPopUp;

    private SoundManager SoundManager;

	// Use this for initialization
	void Start () {
        SoundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        // Stops the attached Animation at start; PopUp later plays RewardAnim on it.
        animation.Stop();
        ButlerIconRender = GameObject.Find("ButlerIcon").GetComponent<SpriteRenderer>();
        ButlerMinusRender = GameObject.Find("ButlerMinus").GetComponent<SpriteRenderer>();
        ButlerNumRender = GameObject.Find("ButlerNum").GetComponent<SpriteRenderer>();
        FigureRender = GameObject.Find("Figure").GetComponent<SpriteRenderer>();
        PekeNumberRender = GameObject.Find("PekeNumber").GetComponent<SpriteRenderer>();
        PekeWordsWithNumRender = GameObject.Find("PekeWordsWithNum").GetComponent<SpriteRenderer>();
        TriNumberRender = GameObject.Find("TriNumber").GetComponent<SpriteRenderer>();
        TriWordsWithNumRender = GameObject.Find("TriWordsWithNum").GetComponent<SpriteRenderer>();
        WordsRender = GameObject.Find("Words").GetComponent<SpriteRenderer>();
        PittariRender = GameObject.Find("Pittari").GetComponent<SpriteRenderer>();
        AgainRender = GameObject.Find("AgainWord").GetComponent<SpriteRenderer>();
        Again = GameObject.Find("Again");
        Life = GameObject.Find("Life").GetComponent<Life>();
        Timer = GameObject.Find("Timer").GetComponent<Timer>();
        RemainNum = 0;
        // Runs after every renderer lookup, because InitSprite writes to each one.
        InitSprite();
	}

    /// <summary>
    /// Clears all slots, computes RemainNum, then takes one of five branches: 0, 1 to 3, 4 and up,
    /// -4 to -1, or -5 and below.
    /// </summary>
    public void PopUp()
    {
        if (!IsPopUp)
        {
            GameObject[] Stewards = GameObject.FindGameObjectsWithTag("Steward");
            Param ParamInstance = GameObject.Find("Param").GetComponent<Param>();
            Steward StewardInstance = GameObject.Find("Steward").GetComponent<Steward>();
            ParamInstance.GetClearNum();
            InitSprite();

            // Example: a target of 6 with 4 tagged objects gives 2, which takes the 1-to-3 branch.
            RemainNum = ParamInstance.GetClearNum()-Stewards.Length;

            if (RemainNum == 0)
            {
                // On an exact match with ContainKing true, it shows Figure[3], plays SE 5 and
                // calls Life.Increment; otherwise it shows Words[0] in the Pittari slot. Both
                // paths play the Success double SE.
                if (StewardInstance.ContainKing())
                {
                    SoundManager.PlaySE(5);
                    FigureRender.sprite = Figure[3];
                    WordsRender.sprite = null;
                    Life.Increment();
                }
                else
                {
                    FigureRender.sprite = null;
                    PittariRender.sprite = Words[0];
                }
                SoundManager.PlayDoubleSE(1, "Success");
            }
            else if (RemainNum < 4 && RemainNum > 0)
            {
                ButlerIconRender.sprite = ButlerIcon;
                ButlerMinusRender.sprite = ButlerMinus;
                ButlerNumRender.sprite = ButlerNum[0];
                // The index is RemainNum - 1, so 1 to 3 pick PekeNumber[0] to PekeNumber[2].
                PekeNumberRender.sprite = PekeNumber[Mathf.Abs(RemainNum) - 1];
                PekeWordsWithNumRender.sprite = PekeWordsWithNum;

                // When Life.GetCurrent() is above 1, the FaultLess sound and the AgainAnim
                // animation play; otherwise only the GameOver sound plays.
                if (Life.GetCurrent() > 1)
                {
                    SoundManager.PlayDoubleSE(2, "FaultLess");
                    AgainRender.sprite = Words[2];
                    Again.GetComponent<Animation>().Play("AgainAnim");
                }
                else
                {
                    SoundManager.PlayDoubleSE(2, "GameOver");
                }
            }
            else if (RemainNum >= 4)
            {
                if (Life.GetCurrent() > 1)
                {
                    SoundManager.PlayDoubleSE(2, "FaultLess");
                }
                else
                {
                    SoundManager.PlayDoubleSE(2, "GameOver");
                }
                WordsRender.sprite = Words[1];
                ButlerIconRender.sprite = ButlerIcon;
                ButlerMinusRender.sprite = ButlerMinus;
                ButlerNumRender.sprite = ButlerNum[0];
                if (Life.GetCurrent() > 1)
                {
                    AgainRender.sprite = Words[2];
                    Again.GetComponent<Animation>().Play("AgainAnim");
                }

            }
            else if (-5 < RemainNum && RemainNum < 0)
            {
                if (Life.GetCurrent() > 1)
                {
                    SoundManager.PlayDoubleSE(3, "FaultOver");
                }
                else
                {
                    SoundManager.PlayDoubleSE(2, "GameOver");
                }
                // Values -1 to -4 map to TriNumber[0] to TriNumber[3]; for example, -3 gives
                // TriNumber[2].
                TriNumberRender.sprite = TriNumber[Mathf.Abs(RemainNum) - 1];
                TriWordsWithNumRender.sprite = TriWordsWithNum;
                ButlerIconRender.sprite = ButlerIcon;
                ButlerMinusRender.sprite = ButlerMinus;
                ButlerNumRender.sprite = ButlerNum[0];
            }
            else if (RemainNum <= -5)
            {
                if (Life.GetCurrent() > 1)
                {
                    SoundManager.PlayDoubleSE(3, "FaultOver");
                }
                else
                {
                    SoundManager.PlayDoubleSE(2, "GameOver");
                }

                WordsRender.sprite = Words[3];
                ButlerIconRender.sprite = ButlerIcon;
                ButlerMinusRender.sprite = ButlerMinus;
                ButlerNumRender.sprite = ButlerNum[0];
            }
            // RewardAnim plays on every branch, and IsPopUp then blocks repeat calls.
            animation.Play("RewardAnim");
            IsPopUp = true;
        }
    }



    public void InitPopUpChecker()
    {
        IsPopUp = false;
    }

    public void CancelPopUp()
    {
        IsPopUp = true;
    }

    public void TimerStart()
    {
        // Restarts the timer, then resets it.
        Timer.AgainStartTimer();
        Timer.Reset();
    }
    public void TimeReseterFromAnim() {
        
        Stage Stage = GameObject.Find("Stage").GetComponent<Stage>();
        // The game-over check runs first. The timer is reset only when RemainNum is 0 or below, so
        // a positive RemainNum leaves it running as is.
        if (Stage.CheckGameOver())
        {
            Stage.GameOver();
        }


        if (RemainNum <= 0)
        {
            Timer.Reset();
        }
    }

    /// <summary>
    /// Blanks every slot so sprites from a previous outcome do not appear alongside the next one.
    /// </summary>
    public void InitSprite()
    {
        ButlerIconRender.sprite = null;
        ButlerMinusRender.sprite = null;
        ButlerNumRender.sprite = null;
        FigureRender.sprite = null;
        PekeNumberRender.sprite = null;
        PekeWordsWithNumRender.sprite = null;
        TriNumberRender.sprite = null;
        TriWordsWithNumRender.sprite = null;
        WordsRender.sprite = null;
        PittariRender.sprite = null;
        AgainRender.sprite = null;
    }
}
