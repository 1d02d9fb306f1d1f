/*
 * Drives the princess sprite between a waiting and a walking state: the status string starts as
 * Wait, switches to Walk once the main camera reports Moving, and goes back to Wait when she
 * reaches the next stage. A per-frame caller reads Status() and then calls CheckWaitStatus or
 * MoveToNextStage to match. Status() is also where the Animator is fetched, so it must run before
 * any of the walk or kick animation methods.
 */
using UnityEngine;

public class Princess : MonoBehaviour
{
    //Princess validate current status [ Walk ]
    private string CurrentStatus;

    // 初始化精靈〈公主〉的位置
    Vector3 InitialPos;

    protected Animator animator;

    private SpriteRenderer KickBalloon;
    public Sprite Kick; // 踢毽子動畫用圖
    public Sprite Stand; // 站立用圖
    public Sprite Voice; // 可動左右區塊提示用圖



    // Getter
    public string Status()
    {
        // The Animator is assigned only here, so StartWalk, StopWalk, StartKick and StopKick
        // depend on Status() having run first.
        animator = this.GetComponent<Animator>();
        return this.CurrentStatus;
    }

    // Use this for initialization
    void Start()
    {

        KickBalloon = GameObject.Find("kick_balloon").GetComponent<SpriteRenderer>();
        CurrentStatus = "Wait";

        // 取得精靈〈公主〉的初始位置
        InitialPos = this.transform.position;

    }

    // Update is called once per frame
    void Update()
    {


    }

    #region Animation Method
    public void StartWalk()
    {
        animator.SetBool("isWalking", true);
    }

    public void StopWalk()
    {
        animator.SetBool("isWalking", false);
    }

    public void StartKick()
    {
        animator.SetBool("KickAction", true);
    }

    public void StopKick()
    {
        animator.SetBool("KickAction", false);
    }


    #endregion

    #region Check status and Action

    public void CheckWaitStatus()
    {

        MainCamera mainCamera = GameObject.Find("MainCamera").GetComponent<MainCamera>();
                

        if (mainCamera.Status() == "Moving")
        {
            CurrentStatus = "Walk";
            StartWalk();
        }
    }

    public void showGoSign()
    {
        KickBalloon.sprite = Voice;
    }

    public void HideGoSign()
    {
        KickBalloon.sprite = null;
    }

    public void KickAction()
    {
        this.GetComponent<SpriteRenderer>().sprite = Kick;
    }

    public void Standing()
    {
        this.GetComponent<SpriteRenderer>().sprite = Stand;
    }

    public void MoveToNextStage()
    {
        Stage st = GameObject.Find("Stage").GetComponent<Stage>();

        Vector3 endPos = st.GetStageRightUpPos();
        Vector3 stopPos = st.GetPreviousRightUpPos();
        Vector3 leftPos = st.GetStageLeftUpPos();

        Vector3 targetPos = Vector3.zero;
        // The target sits 1.4 to the left of and 1.3 above the stage's right-up corner.
        targetPos.x = endPos.x - 1.4f;
        targetPos.y = endPos.y + 1.3f;

        // Each call moves one sixteenth of the remaining distance, so she slows as she nears the
        // target; for example, from x 2 toward a target x of 10 she moves 0.5.
        Vector3 screenPos = new Vector3((targetPos.x - this.transform.position.x) / 16,
        (targetPos.y - this.transform.position.y) / 16 , 0);

        // She moves vertically only while x lies between the previous stage's right-up x and this
        // stage's left-up x, and then by a third of the remaining height.
        if (this.transform.position.x < stopPos.x)
        {
            screenPos.y = 0;
        }
        else if (this.transform.position.x > leftPos.x)
        {
            screenPos.y = 0;
        }
        else
        {
            screenPos.y = (targetPos.y - this.transform.position.y) / 3;
        }

        this.transform.Translate(screenPos);


        // Within 0.1 of the target x the walk ends and kicking is allowed again.
        if ((targetPos.x - this.transform.position.x) < 0.1f)
        {
            CurrentStatus = "Wait";
            StopWalk();
            ActionHelper.allowKick = true;

        }
    }

    // When on game over
    public void Initialize()
    {
        this.transform.position = InitialPos;
        CurrentStatus = "Wait";
    }
    #endregion


    #region Collider check Triggers


    void OnTriggerEnter2D(Collider2D other)
    {

        // Stewards react only while the princess is walking.
        if (CurrentStatus == "Walk")
        {
            if (other.tag == "Steward")
            {
                // 訪客個體會活動的Animation
                int state = (int)Stewards.StewardState.TALK;

                other.SendMessage("SetStatus", state);
                other.SendMessage("Swang");

            }



        }
    }


    #endregion

}
