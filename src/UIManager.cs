/*
 * The UI manager behind App.UI: references to every screen, the full-screen fade, the message
 * tables, the result screen and the SNS posts. A fade moves the fade sprite's alpha over the given
 * time (in real time, so it also runs while the game is paused), then calls back.
 */
using System;
using UnityEngine;

public class UIManager : MonoBehaviour
{
	[SerializeField]
	private UIMenu				m_Menu;
	[SerializeField]
	private UIPauseMenu			m_PauseMenu;
	[SerializeField]
	private UIRegisterRanking	m_RegisterRanking;
	[SerializeField]
	private UIRanking			m_Ranking;
	[SerializeField]
	private UISNS				m_SNSMenu;
	[SerializeField]
	private UISound				m_Sound;
	[SerializeField]
	private UIStageSelect		m_StageSelect;
	[SerializeField]
	private UIPrivacyPolicy		m_PrivacyPolicy;
	[SerializeField]
	private UIRecommendApp		m_RecommendApp;
	[SerializeField]
	private UIHowTo				m_HowTo;
	[SerializeField]
	private UIGooglePlus		m_GooglePlus;
	
	/// <summary>
	/// Instantiated anew on each OpenResult; nothing here destroys the copies.
	/// </summary>
	[SerializeField]
	private GameObject			m_ResultPrefab;		//UIResultClear
	[SerializeField]
	private UISprite			m_FadeSprite;		//全画面フェード
	
	/// <summary>
	/// Fade state read by Update; StartFade and DispFade overwrite it, so a new fade replaces a
	/// running one together with its callback.
	/// </summary>
	private float	m_FadeFrom;
	private float	m_FadeTo;
	private float	m_FadeTime;
	private float	m_FadeElapsed;
	private bool	m_Fading;
	private Action	m_FadeAction;
	
	public UIMenu				Menu			{ get { return m_Menu; } }
	public UIPauseMenu			PauseMenu		{ get { return m_PauseMenu; } }
	public UIRegisterRanking	RegisterRanking	{ get { return m_RegisterRanking; } }
	public UIRanking			Ranking			{ get { return m_Ranking; } }
	public UISNS				SNSMenu			{ get { return m_SNSMenu; } }
	public UISound				Sound			{ get { return m_Sound; } }
	public UIStageSelect		StageSelect		{ get { return m_StageSelect; } }
	public UIPrivacyPolicy		PrivacyPolicy	{ get { return m_PrivacyPolicy; } }
	public UIRecommendApp		RecommendApp	{ get { return m_RecommendApp; } }
	public UIHowTo				HowTo			{ get { return m_HowTo; } }
	public UIGooglePlus			GooglePlus		{ get { return m_GooglePlus; } }
	
	public float FadeAlpha
	{
		// A new fade starts from the current alpha, so a fade begun halfway through another
		// continues from where that one stood.
		get { return m_FadeSprite.color.a; }
	}
	
	//========================================
	//	フェード
	//========================================
	public void FadeOut(Action action, float time = 1.0f)
	{
		// Alpha 1 fully covers the screen with the fade sprite; e.g. from alpha 0 with the default
		// 1 second, 0.25 s of unscaled time gives alpha 0.25.
		StartFade(1.0f, action, time);
	}
	
	public void FadeIn(Action action, float time = 1.0f)
	{
		StartFade(0.0f, action, time);
	}
	
	public void DispFade(float alpha)
	{
		// Stops a running fade at once and drops its callback, which then never runs.
		m_Fading = false;
		m_FadeAction = null;
		SetFadeAlpha(alpha);
	}
	
	private void StartFade(float to, Action action, float time)
	{
		m_FadeFrom = FadeAlpha;
		m_FadeTo = to;
		m_FadeTime = time;
		m_FadeElapsed = 0.0f;
		m_FadeAction = action;
		m_Fading = true;
	}
	
	private void SetFadeAlpha(float alpha)
	{
		Color c = m_FadeSprite.color;
		c.a = alpha;
		m_FadeSprite.color = c;
	}
	
	void Update()
	{
		if( !m_Fading )
		{
			return;
		}
		
		m_FadeElapsed += Time.unscaledDeltaTime;
		// A time of zero or less finishes in the first Update; e.g. time 2 with 0.5 s elapsed
		// gives rate 0.25, a quarter of the way from m_FadeFrom to m_FadeTo.
		float rate = m_FadeTime > 0.0f ? Mathf.Clamp01(m_FadeElapsed / m_FadeTime) : 1.0f;
		SetFadeAlpha(Mathf.Lerp(m_FadeFrom, m_FadeTo, rate));
		if( rate < 1.0f )
		{
			return;
		}
		
		//コールバック中に次のフェードが始まってもよい
		m_Fading = false;
		// The callback is taken out and cleared before it runs, so a fade that the callback starts
		// keeps its own new callback.
		Action action = m_FadeAction;
		m_FadeAction = null;
		if( action != null )
		{
			action();
		}
	}
	
	//========================================
	//	メッセージ
	//========================================
	public string GetGameMessage(Message.Game_msg msg)
	{
		return Message.Get(msg, ApplicationManager.CurrentLanguage);
	}
	
	public string GetCommonMessage(Message.Common_msg msg)
	{
		return Message.Get(msg, ApplicationManager.CurrentLanguage);
	}
	
	//========================================
	//	リザルト
	//========================================
	public void CreateResult(int score, int heart, bool isHighScore)
	{
		UIResultClear result = OpenResult(score);
		// The high-score mark also needs the score to equal the saved best, read after OpenResult,
		// whose SetScore step runs first.
		result.SetScoreAndRank(score.ToString(), heart, isHighScore && score == SaveData.SystemSaveData.CurrentRankingPoint);
	}
	
	public void CreateOver(int score, string heart, bool isHighScore)
	{
		UIResultClear result = OpenResult(score);
		// Same check against the saved best as in CreateResult.
		result.SetScoreAndRank(score, heart, 0, isHighScore && score == SaveData.SystemSaveData.CurrentRankingPoint);
	}
	
	private UIResultClear OpenResult(int score)
	{
		GameObject obj = (GameObject)Instantiate(m_ResultPrefab);
		// Drops the "(Clone)" suffix that Instantiate adds to the name.
		obj.name = m_ResultPrefab.name;
		obj.transform.parent = transform;
		UIResultClear result = obj.GetComponent<UIResultClear>();
		result.Open();
		//ベストスコアの保存と送信、スコア表示
		result.SetScore(score);
		return result;
	}
	
	//========================================
	//	SNS投稿
	//========================================
	public void PostTwitter(string message, Action action)
	{
		Post("https://twitter.com/intent/tweet?text=", message, action);
	}
	
	public void PostLine(string message, Action action)
	{
		Post("line://msg/text/", message, action);
	}
	
	public void PostWhatsApp(string message, Action action)
	{
		Post("whatsapp://send?text=", message, action);
	}
	
	private void Post(string url, string message, Action action)
	{
		// The message is percent-encoded before being appended; e.g. "a b" becomes "a%20b".
		Application.OpenURL(url + Uri.EscapeDataString(message));
		// The callback runs as soon as OpenURL returns, not when the opened app finishes the post;
		// a null callback is skipped.
		if( action != null )
		{
			action();
		}
	}
}
