/*
 * Result screen shown after a stage, built on UIRetryMenuBase. Awake wires each named child button
 * to a handler through m_ButtonInfo. One SetScoreAndRank overload shows the star panel with a
 * fixed score text; the other shows the rank panel and counts the score up on screen. Stage select
 * and retry are overridden to fade out, change state or restart, and then destroy this object
 * through Close, clearing ButtonLock inside the fade-out callback. SetScore stores the ranking
 * score in save data and sends it when it is at least the stored value.
 */
using System;
using UnityEngine;

public class UIResultClear : UIRetryMenuBase
{
  /// <summary>
  /// Each entry pairs a child path with a handler name; the base class skips any path it cannot
  /// find or that has no UIButtonMessage. Retry appears twice so that the retry buttons on both the
  /// star and rank panels reach OnPushRetry.
  /// </summary>
  private UIRetryMenuBase.ButtonCallbackInfo[] m_ButtonInfo = new UIRetryMenuBase.ButtonCallbackInfo[]
  {
    new UIRetryMenuBase.ButtonCallbackInfo("Panel Background/Button SNS", "OnPushSNS"),
    new UIRetryMenuBase.ButtonCallbackInfo("Panel Star/Button StageSelect Icon", "OnPushStageSelect"), 
    new UIRetryMenuBase.ButtonCallbackInfo("Panel Star/Button Retry Icon", "OnPushRetry"), 
    new UIRetryMenuBase.ButtonCallbackInfo("Panel Star/Button Next Icon", "OnPushNext"), 
    new UIRetryMenuBase.ButtonCallbackInfo("Panel Rank/Button Title", "OnPushReturnTitle"), 
    new UIRetryMenuBase.ButtonCallbackInfo("Panel Rank/Button Retry", "OnPushRetry")
  };
  private const int MAX_STAR_NUM = 3;
  [SerializeField]
  private UILabel m_ScoreLabel;
  [SerializeField]
  private GameObject m_PanelStar;
  [SerializeField]
  private UISprite[] m_StarSprite;
  [SerializeField]
  private GameObject m_PanelRank;
  [SerializeField]
  private UILabel m_RankLabel;
  [SerializeField]
  private UISprite m_HighScoreSprite;
  [SerializeField]
  private GameObject[] m_BlankStarSprite;
  [SerializeField]
  private GameObject[] m_Stars;
  [SerializeField]
  private GameObject[] m_StarEffects;
  private Transform[] m_StarHaloSprite = new Transform[3];
  private Vector3[] m_StarHaloScale = new Vector3[3];
  
  private void Awake()
  {
    for (int i = 0; i < this.m_ButtonInfo.Length; i++)
    {
      AttachEventToButtonMessage(ref this.m_ButtonInfo[i]);
    }
  }

  private void OnPushSNS()
  {
	App.UI.SNSMenu.ResultMode = true;
    App.UI.SNSMenu.Open();
  }
  
  public override void Close()
  {
    // The base close runs first, then the whole object is destroyed, so this screen is never
    // reused after it closes.
    base.Close();
    GameObject.Destroy(gameObject);
  }

  public void SetScoreAndRank(string score, int rank, bool isHighScore = false)
  {
    NGUITools.SetActive(this.m_PanelRank, false);
    NGUITools.SetActive(this.m_PanelStar, true);
    this.m_ScoreLabel.text = score;
    if (m_HighScoreSprite != null)
    {
      NGUITools.SetActive(m_HighScoreSprite.gameObject, isHighScore);
    }
  }
  
  public void SetScoreAndRank(int score, string rank, int stageLength, bool isHighScore = false)
  {
    NGUITools.SetActive(this.m_PanelRank, true);
    NGUITools.SetActive(this.m_PanelStar, false);
    // The label starts at 0 and ResultDirection counts it up to the real score.
    this.m_ScoreLabel.text = "0";
    this.m_RankLabel.text = rank;
    StartCoroutine(this.ResultDirection(score, stageLength));
    if (m_HighScoreSprite != null)
    {
      NGUITools.SetActive(m_HighScoreSprite.gameObject, isHighScore);
    }
  }
  
  public void SetScore(int score)
  {
    // A tie with the stored point also triggers a save and a resend.
    if (SaveData.SystemSaveData.CurrentRankingPoint <= score)
    {
      SaveData.SystemSaveData.CurrentRankingPoint = score;
      SaveData.Save();
      App.Ranking.sendData();
    }
    else
    {
    }
    // Requires an object named Score carrying a Result component in the scene; the display is
    // delegated to it.
    GameObject obj = GameObject.Find("Score");
    Result res = obj.GetComponent<Result>();
    res.DisplayResult(score);
  }
  
  private System.Collections.IEnumerator ResultDirection(int score, int stageLength)
  {
    // The count rises by half the score per second, so the label reaches the score at two seconds.
    // For 1000 it climbs 500 per second and shows about 500 after one second. If a frame
    // overshoots, the loop exits early, and the last line always writes the exact score; a score
    // of 0 shows 0 for two seconds.
    float harfScore = score / 2f;
    float time = 0.0f;
    while (time < 2.0f)
    {
      time += Time.deltaTime;
      float s = time * harfScore;
      if (s > score)
      {
        break;
      }
      this.m_ScoreLabel.text = s.ToString("#0");
      yield return null;
    }
    this.m_ScoreLabel.text = score.ToString();
  }

  protected override void OnPushReturnTitle()
  {
    base.OnPushReturnTitle();
  }

  protected override void OnPushStageSelect()
  {
    // Unlike the base version, this changes state to stage select before closing, and it sends the
    // completion message only once the fade-in ends.
    OnButtonPush(delegate
    {
      App.UI.FadeOut(delegate
      {
        App.State.Change(ApplicationManager.STATE.STAGESELECT);
        Close();
        App.UI.FadeIn(delegate
        {
          App.GameControl.SendMessage("OnCompleteNextStageFadeIn");
        }, 1.0f);
        ButtonLock = false;
      }, 2.0f);
    });
  }

  protected override void OnPushRetry()
  {
    OnButtonPush(delegate
    {
      App.GameControl.SendMessage("OnRequestRetryFadeStart");
      App.UI.FadeOut(delegate
      {
        App.GameControl.SendMessage("OnCompleteRetryFadeOut");
        App.UI.FadeIn(delegate
        {
          App.GameControl.SendMessage("OnCompleteRetryFadeIn");
        }, 1.0f);
        Close();
        ButtonLock = false;
      }, 1.0f);
    });
  }

  private void OnPushRegisterUserNameOK(string func_name, Action action)
  {
    // Asks the game controller to build the ranking data first, and sends only when the stored
    // point is not the error marker; the action runs either way.
    App.GameControl.SendMessage("OnRequestCreateRankingSendData");
    if (SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE)
    {
      App.Ranking.sendData();
    }
    action.Invoke();
  }

  private bool ShouldOpenRegisterRanking()
  {
    if (SaveData.SystemSaveData.RegisterFlag)
    {
      return false;
    }
    // The flag is set on the first call whether or not the dialog opens, so registration is
    // offered at most once.
    SaveData.SystemSaveData.RegisterFlag = true;

    if (!String.IsNullOrEmpty(SaveData.SystemSaveData.UserName))
    {
      return false;
    }

    App.UI.RegisterRanking.Open();
    ButtonLock = false;
    return true;
  }
  
  private void OnPushRanking()
  {
    // With no user name, the register dialog opens first and its OK action fades into the ranking
    // state; cancel is given no action.
    if (String.IsNullOrEmpty(SaveData.SystemSaveData.UserName))
    {
      App.UI.RegisterRanking.SetActionPushOKButton(delegate
      {
        App.UI.FadeOut(delegate
        {
          ButtonLock = false;
          App.State.Change(ApplicationManager.STATE.RANKING);
        }, 1.0f);
      });
      App.UI.RegisterRanking.SetActionPushCancelButton(null);
      App.UI.RegisterRanking.Open();
      return;
    }
    
    OnButtonPush(delegate
    {
      App.UI.FadeOut(delegate
      {
        ButtonLock = false;
        App.State.Change(ApplicationManager.STATE.RANKING);
      }, 1.0f);
    });
  }

  private void UnlockAchievement()
  {
  }

  private void Update()
  {
  }
}
