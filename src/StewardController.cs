/*
 * Each frame that the stage reports the game as started and the game is not paused, calls the
 * Steward methods that belong to its current status string, so each case both acts and may set the
 * status for the next frame. Before the game starts, only "Landing" is advanced, and LandedFlg is
 * cleared after each Landing call so landing keeps running.
 */
using UnityEngine;

public class StewardController : MonoBehaviour {

  private SoundManager SoundManager;

  void Update () {
    Steward Steward = GameObject.Find("Steward").GetComponent<Steward>();
    Stage Stage = GameObject.Find("Stage").GetComponent<Stage>();
    ActionHelper StageActHelp = GameObject.Find("MainCamera").GetComponent<ActionHelper>();
    Reward Reward = GameObject.Find("Reward").GetComponent<Reward>();
    SoundManager SoundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    
    if (Stage.isGameStarted() && !GameController.Pause) {
      switch (Steward.Status()) {
      case "Initialize":
        Steward.DestroyAll();
        Reward.InitPopUpChecker();
        Steward.Initialize();
        Steward.InitLandedFlg();
        break;
      // Spawns only while the helper reports "OnScreen", but the movement and timer check run
      // every frame.
      case "Wait":
        Reward.InitPopUpChecker();
        if (StageActHelp.Status() == "OnScreen") {
          Steward.MakeTower();
        }
        Steward.MoveToTowar();
        Steward.CheckWaitingStatus();
        Steward.InitLandedFlg();
        break;
      case "Rotation":
        Reward.InitPopUpChecker();
        SoundManager.InitComingSE();
        Steward.Rotate();
        Steward.CheckCollisionStatus();
        break;
      // CheckCollisionStructure counts the children of "over" before SetLanding moves them into
      // Landing, so this order decides between "Landing" and "Transition".
      case "Collision":
        Reward.PopUp();
        Steward.Swang();
        Steward.CheckCollisionStructure();
        Steward.SetLanding();
        break;
      case "Landing":
        Steward.Swang();
        if (!Steward.CheckLandedFlg()) {
          Steward.Landing();
        }
        break;
      // By now "over" is empty, so the status passes to "Transition", and it can reach
      // "Initialize" in the same frame once the camera reports "Wait".
      case "Fly":
        Steward.Swang();
        Steward.CheckCollisionStructure();
        Steward.CheckTransitionStatus();
        break;
      case "Fall":
        Reward.PopUp();
        Steward.Swang();
        Steward.FallDown();
        break;
      case "Transition":
        Reward.InitPopUpChecker();
        Steward.Swang();
        Steward.CheckTransitionStatus();
        break;
      default:
        break;
      }
    } else if (!Stage.isGameStarted() && !GameController.Pause) {
      switch (Steward.Status()) {
      case "Landing":
        Steward.Swang();
        if (!Steward.CheckLandedFlg()) {
          Steward.Landing();
          Steward.LandedFlg = false;
        }
        break;
      default:
        break;
      }
    }
	}
}
