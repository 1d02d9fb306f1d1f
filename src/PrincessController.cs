using UnityEngine;

public class PrincessController : MonoBehaviour
{
    //To validate status
    string Status;

    // Trigger sound effect
    SoundManager SoundManager;

    // Check walking status 
    bool WalkingCheck = false;

    // Use this for initialization
    void Start()
    {

        Status = "Wait";
        SoundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

    }

    // Update is called once per frame
    void Update()
    {

        Princess princess = GameObject.Find("Princess").GetComponent<Princess>();

        Stage st = GameObject.Find("Stage").GetComponent<Stage>();



        //if Game start and game not paused.
        if (st.isGameStarted() && !GameController.Pause)
        {

            switch (princess.Status())
            {
                // If princess current status = WAIT
                case "Wait":

                    WalkingCheck = false;

                    // Princess stop walking
                    princess.StopWalk();

                    // Check Wait status
                    princess.CheckWaitStatus();

                    break;

                // If princess current status = WALK
                case "Walk":

                    ActionHelper.allowKick = false;

                    if (WalkingCheck == false)
                    {
                        SoundManager.PlaySE(Sounds.GirlWalking);
                        WalkingCheck = true;
                    }


                    princess.MoveToNextStage();

                    break;

                default:

                    break;

            }
        }

    }
}
