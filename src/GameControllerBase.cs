/*
 * The studio's base for a game controller: market, SNS texts, the ranking hooks and the fade flows.
 * Screens ask for texts and report fades by SendMessage; the game overrides the hooks it needs.
 * The game start fades out, runs the caller's action (it shows the game behind the black), calls
 * OnCompleteGameStartFadeOut on the next frame, once the shown objects have started, fades in, then
 * calls OnCompleteGameStartFadeIn.
 */
using UnityEngine;

public class GameControllerBase : MonoBehaviour
{
	public enum MARKET
	{
		GOOGLE_PLAY = 0,
		AU_ONE,
		T_STORE,
	}
	
	public class FacebookInfo
	{
		public string LinkName;
		public string LinkURL;
		public string Description;
		public string PictureURL;
	}
	
	/// <summary>
	/// Read through App.GameControl, which casts it to GameController; no code in this class
	/// assigns it.
	/// </summary>
	public static GameControllerBase BaseInstance = null;
	
	public FacebookInfo Facebook = new FacebookInfo();
	
	protected string m_TwitterMessage;
	protected string m_LineMessage;
	protected string m_WhatsAppMessage;
	protected string m_GooglePlusMessage;
	
	/// <summary>
	/// Serialized, so a value set on the component in the scene replaces the "Title" default.
	/// </summary>
	[SerializeField]
	private string m_MenuBGM_Key = "Title";
	
	public string TwitterMessage		{ get { return m_TwitterMessage; } }
	public string LineMessage			{ get { return m_LineMessage; } }
	public string WhatsAppMessage		{ get { return m_WhatsAppMessage; } }
	public string GooglePlusMessage		{ get { return m_GooglePlusMessage; } }
	
	/// <summary>
	/// Both are fixed to false and are not virtual, so a subclass cannot switch them on by
	/// overriding.
	/// </summary>
	public bool UseStageSelect		{ get { return false; } }
	public bool LandscapeMode		{ get { return false; } }
	public string MenuBGM_Key			{ get { return m_MenuBGM_Key; } }
	
	//ランキングに表示する自己ベスト
	public string RankingHighScore
	{
		// Read from the loaded save data on each access, so it follows SaveData.Load and any later
		// change of the best.
		get { return SaveData.SystemSaveData.CurrentRankingPoint.ToString(); }
	}
	
	//このビルドのマーケット
	public static MARKET GetMarketKind()
	{
		// Fixed to GOOGLE_PLAY, so MarketName always gives "google".
		return MARKET.GOOGLE_PLAY;
	}
	
	public static string MarketName()
	{
		switch( GetMarketKind() )
		{
		case MARKET.AU_ONE:		return "au";
		case MARKET.T_STORE:	return "tstore";
		default:				return "google";
		}
	}
	
	//------------------------------------------------------------------------------------------
	// ゲーム開始（フェードアウト→OnCompleteGameStartFadeOut→フェードイン→OnCompleteGameStartFadeIn）
	//------------------------------------------------------------------------------------------
	public void RequestGameStart(System.Action onFadeOut)
	{
		// onFadeOut runs only once the fade reaches alpha 1. If another FadeOut, FadeIn or
		// DispFade starts before then, it replaces this callback and the callback never runs.
		App.UI.FadeOut( delegate() {
			onFadeOut();
			// Started on this controller, so the rest of the flow stops if its GameObject is
			// deactivated or destroyed in the meantime.
			StartCoroutine( CompleteGameStartFadeOut() );
		}, 1.0f );
	}
	
	System.Collections.IEnumerator CompleteGameStartFadeOut()
	{
		yield return null;
		OnCompleteGameStartFadeOut();
		App.UI.FadeIn( delegate() {
			OnCompleteGameStartFadeIn();
		}, 1.0f );
	}
	
	protected virtual void OnCompleteGameStartFadeOut()			{}
	protected virtual void OnCompleteGameStartFadeIn()			{}
	
	/// <summary>
	/// Screens and states reach these hooks by name through SendMessage (AppState_Menu sends
	/// OnCompleteTitleFadeOut), so renaming one leaves its sender without a receiver.
	/// </summary>
	protected virtual void OnRequestRetryFadeStart()			{}
	protected virtual void OnCompleteRetryFadeOut()				{}
	protected virtual void OnCompleteRetryFadeIn()				{}
	protected virtual void OnRequestTitleFadeStart()			{}
	protected virtual void OnCompleteTitleFadeOut()				{}
	protected virtual void OnRequestStageSelectFadeStart()		{}
	protected virtual void OnCompleteStageSelectFadeOut()		{}
	protected virtual void OnCompleteNextStageFadeIn()			{}
	protected virtual void OnRequestClosePauseMenu()			{}
	
	/// <summary>
	/// A caller such as UIGooglePlus sends one of these and reads the matching property straight
	/// after, since SendMessage runs the method before returning; in this base class the fields
	/// stay null.
	/// </summary>
	protected virtual void OnRequestCreateTwitterMessage()			{}
	protected virtual void OnRequestCreateResultTwitterMessage()	{}
	protected virtual void OnRequestCreateLineMessage()				{}
	protected virtual void OnRequestCreateResultLineMessage()		{}
	protected virtual void OnRequestCreateWhatsAppMessage()			{}
	protected virtual void OnRequestCreateResultWhatsAppMessage()	{}
	protected virtual void OnRequestCreateGooglePlusMessage()		{}
	protected virtual void OnRequestCreateResultGooglePlusMessage()	{}
	protected virtual void OnRequestCreateFacebookInfo()			{}
	protected virtual void OnRequestCreateResultFacebookInfo()		{}
	
	protected virtual void OnRequestCreateRankingSendData()			{}
	
	protected virtual int OnRequestEncordRankingSendData()
	{
		return 0;
	}
	
	/// <summary>
	/// Default decoding gives the number as text, e.g. 1500 becomes "1500"; the default encoding
	/// above returns 0.
	/// </summary>
	protected virtual string OnRequestDecordRankingRecieveData(int data)
	{
		return data.ToString();
	}
}
