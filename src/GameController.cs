//==================================================================
//                  GameContoroller.cs
//==================================================================
using UnityEngine;

/// <summary>
/// Scene controller for the game screen. It drives the WAIT to GAMEOVER states through a
/// StateManager, answers fade, pause and share-message callbacks from GameControllerBase, and
/// reinitializes scene objects, found by name, when a retry or a return to the title finishes.
/// </summary>
public class GameController : GameControllerBase
{
	public enum STATE
	{
		WAIT = 0,
		INIT,
		START,
		PLAY,
		PAUSE,
		CLEAR,
		GAMEOVER,
		NUM,
	}

	/// <summary>
	/// Static so other objects can read it without a reference. ApplyPause and SetPause write it.
	/// </summary>
	public static bool Pause;	//各オブジェクトで参照
	
	public Camera MainCamera;	//メインカメラ
	public GameObject UIRoot;	//UIのルート
	public GameObject StageRoot; //舞台のルート
		
	//各種GameObject
	Stage 			Stage;
	SoundManager	SoundManager;
	Princess		Princess;
	Steward			Steward;
	Timer			Timer;
	Life			Life;
	LifeImage		LifeImage;
	MainCamera		MainCameraCom;
	
	//ステートマネージャ
	StateManager<STATE, GameController> m_StateManager = new StateManager<STATE, GameController>();
	
	/// <summary>
	/// Set in Awake. GetInstance and SetPause go through it.
	/// </summary>
	public static GameController I = null;
	
	void Awake()
	{
		I = this;
		GameControllerBase.BaseInstance = this;
		// Game UI and stage start hidden until SetGameVisible(true) is called.
		SetGameVisible(false);
	}
	
	void Start()
	{
		//ロード
		CustomSaveData.Load();
		
		// Every STATE except NUM is mapped to its state class, and then the manager enters WAIT.
		// Save data has been loaded before this.
		m_StateManager.AddState(STATE.WAIT,			typeof(GameState_Wait),		this);
		m_StateManager.AddState(STATE.INIT,			typeof(GameState_Init),		this);
		m_StateManager.AddState(STATE.START,		typeof(GameState_Start),	this);
		m_StateManager.AddState(STATE.PLAY,			typeof(GameState_Play),		this);
		m_StateManager.AddState(STATE.PAUSE,		typeof(GameState_Pause),		this);		
		m_StateManager.AddState(STATE.CLEAR,		typeof(GameState_Clear),		this);
		m_StateManager.AddState(STATE.GAMEOVER,		typeof(GameState_GameOver),		this);
		ChangeState(STATE.WAIT);
		
		// Found by object name after the first state change. The retry, title and Reset paths use
		// this field.
		SoundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}
	
	public static GameController GetInstance ()
	{
		return I;
	}
	
	//ゲーム終了
	public void GameClear()
	{ 
		// Reset reinitializes the HUD objects and switches the sound, and then the game returns to
		// WAIT.
		Reset();
		ChangeState(STATE.WAIT);
	}
	
	//ゲーム画面の表示フラグ
	public void SetGameVisible(bool visible)
	{
		if( UIRoot != null )
		{
			UIRoot.SetActive(visible);
		}
		
		if(StageRoot != null)
		{
			StageRoot.SetActive(visible);
		}
	}
	
/**
 * @brief アプリケーションポーズを検知
 */
	void OnApplicationPause(bool pause)
	{
		if (pause == false) {
		}
	}
	
	void OnApplicationQuit()
	{
		Native.ProcessKillCommit();
	}
	
	
	public void SetFaceBookData()
	{
		Facebook.LinkName 	= App.UI.GetGameMessage( Message.Game_msg.GAME_TITLE );
		Facebook.LinkURL 	= App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL );
	}
	
/**
 * @brief ポーズ状態への遷移リクエスト
 */
	public void ApplyPause()
	{
		// Pause can be entered only from PLAY. Time stops (a Time.timeScale of 0 makes deltaTime
		// 0), the pause menu opens and the static flag is set. From any other state only
		// ActionHelper.onPause is cleared.
		STATE state = GetCurrentStateNo();
		
		if (state == STATE.PLAY)
		{
			Time.timeScale = 0.0f;
			App.UI.PauseMenu.Open();
			Pause = true;
			ChangeState(STATE.PAUSE);
			
		}
		else 
		{
			ActionHelper.onPause = false;
		}
	}
	
	/// <summary>
	/// The Twitter text adds a line feed and the hashtag after the URL, while the LINE, WhatsApp
	/// and Google+ texts end at the URL.
	/// </summary>
	protected override void OnRequestCreateTwitterMessage()
	{
		m_TwitterMessage = App.UI.GetGameMessage( Message.Game_msg.COMMON_SNS_MSG ) + " " +
									App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL )+
									App.UI.GetCommonMessage( Message.Common_msg.LINE_FEED )+
									App.UI.GetGameMessage( Message.Game_msg.SNS_HASH_TAG );
		
	}
	
	/// <summary>
	/// Result variants use RESULT_SNS_00_MSG in place of COMMON_SNS_MSG.
	/// </summary>
	protected override void OnRequestCreateResultTwitterMessage()
	{
		m_TwitterMessage = App.UI.GetGameMessage( Message.Game_msg.RESULT_SNS_00_MSG ) + " " +
									App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL )+
									App.UI.GetCommonMessage( Message.Common_msg.LINE_FEED )+
									App.UI.GetGameMessage( Message.Game_msg.SNS_HASH_TAG );
	}
	
	protected override void OnRequestCreateLineMessage()
	{
		m_LineMessage = App.UI.GetGameMessage( Message.Game_msg.COMMON_SNS_MSG ) + " " +
									App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL );
	}
	
	protected override void OnRequestCreateResultLineMessage()
	{
		m_LineMessage = App.UI.GetGameMessage( Message.Game_msg.RESULT_SNS_00_MSG ) + " " +
									App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL );
	}
	
	protected override void OnRequestCreateWhatsAppMessage()
	{
		m_WhatsAppMessage = App.UI.GetGameMessage( Message.Game_msg.COMMON_SNS_MSG ) + " " +
									App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL );
	}
	
	protected override void OnRequestCreateResultWhatsAppMessage()
	{
		m_WhatsAppMessage = App.UI.GetGameMessage( Message.Game_msg.RESULT_SNS_00_MSG ) + " " +
									App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL );
	}
	
	protected override void OnRequestCreateGooglePlusMessage()
	{
		m_GooglePlusMessage = App.UI.GetGameMessage( Message.Game_msg.COMMON_SNS_MSG ) + " " +
									App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL );
	}
	
	protected override void OnRequestCreateResultGooglePlusMessage()
	{
		m_GooglePlusMessage = App.UI.GetGameMessage( Message.Game_msg.RESULT_SNS_00_MSG ) + " " +
									App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL );
	}
	
	protected override void OnRequestCreateFacebookInfo()
	{
		Facebook.Description = App.UI.GetGameMessage( Message.Game_msg.COMMON_SNS_MSG );
	}
	
	protected override void OnRequestCreateResultFacebookInfo()
	{
		Facebook.Description = App.UI.GetGameMessage( Message.Game_msg.RESULT_SNS_00_MSG );
	}
	
	protected override void OnCompleteGameStartFadeOut()
	{
		// Calls the manager directly, with the same effect as ChangeState.
		m_StateManager.Change(STATE.INIT);
	}
	
	protected override void OnCompleteGameStartFadeIn()
	{
	}
	
	/// <summary>
	/// Sets Time.timeScale back to 1, undoing the 0 that ApplyPause sets.
	/// </summary>
	protected override void OnRequestRetryFadeStart()
	{
		//ポーズ解除
		Time.timeScale = 1.0f;
	}
	
	protected override void OnCompleteRetryFadeIn()
	{
		ChangeState(STATE.PLAY);
	}
	
	protected override void OnCompleteRetryFadeOut()
	{
		// Each object is looked up by name on every call, so a missing object or component throws.
		// The Stage is initialized and then started for the new round.
		GameObject.Find("Stage").GetComponent<Stage>().Initialize();
		GameObject.Find("Stage").GetComponent<Stage>().StartGame();
		GameObject.Find("Princess").GetComponent<Princess>().Initialize();
		GameObject.Find("Steward").GetComponent<Steward>().Initialize();
		GameObject.Find("Score").GetComponent<Result>().InitializeForGame();
		GameObject.Find("Clouds").GetComponent<Clouds>().Initialize();
		GameObject.Find("Steward").GetComponent<Steward>().DestroyFlyAway();
		GameObject.Find("MainCamera").GetComponent<MainCamera>().Initialize();
		
		//各種停止オブジェクトを再開させる
		Time.timeScale = 1.0f;
	
		SoundManager.InitComingSE();
		
		SetPause(false);
		
		// GameClear calls Reset, which reinitializes Timer, Life, Lifes, Reward, Score and
		// Steward's fly-away objects. The game then passes through WAIT before INIT starts the new
		// round.
		GameClear();
		ChangeState(STATE.INIT);
	}
	
	protected override void OnRequestTitleFadeStart()
	{
		SoundManager.FadeOutSwitcher("ToTitle");
		//ポーズ解除
		Time.timeScale = 1.0f;
	}
	
	protected override void OnRequestStageSelectFadeStart()
	{
		//ポーズ解除
		Time.timeScale = 1.0f;
	}
	
	/// <summary>
	/// Going back to the title resets the same scene objects plus Timer and Life, turns ads on,
	/// clears the pause flag and waits in WAIT. Unlike retry, it does not call Stage.StartGame.
	/// </summary>
	protected override void OnCompleteTitleFadeOut()
	{
		GameObject.Find("Stage").GetComponent<Stage>().Initialize();
		GameObject.Find("Princess").GetComponent<Princess>().Initialize();
		GameObject.Find("Steward").GetComponent<Steward>().Initialize();
		GameObject.Find("MainCamera").GetComponent<MainCamera>().Initialize();
		GameObject.Find("Timer").GetComponent<Timer>().Initialize();
		GameObject.Find("Life").GetComponent<Life>().Initialize();
		GameObject.Find("Lifes").GetComponent<LifeImage>().Initialize();
		GameObject.Find("Clouds").GetComponent<Clouds>().Initialize();
		GameObject.Find("Steward").GetComponent<Steward>().DestroyFlyAway();
		
		SoundManager.InitComingSE();
		
		Native.enableAds(true);
		
		SetPause(false);
		ChangeState(STATE.WAIT);
	}
	
	protected override void OnRequestClosePauseMenu()
	{
		//ポーズ解除
		Time.timeScale = 1.0f;
		// Closing the pause menu restores time and resumes PLAY.
		ChangeState(STATE.PLAY);
	}
		
	protected override int OnRequestEncordRankingSendData()
	{
		//送信データ整形
		int score = 0;
		return score;
	}
	
	protected override string OnRequestDecordRankingRecieveData (int data)
	{
		string rankStr = string.Empty;

		return rankStr;
	}
	
	public static void SetPause(bool pause)
	{
		// The flag changes only after Awake has set I; calls made before that are ignored.
		if(I != null)
		{
			Pause = pause;
		}
	}
	
	public static bool CheckPause()
	{
		return Pause;
	}	
	
	
	//ステート遷移（マネージャに任せる
	public void ChangeState(STATE state)
	{
		m_StateManager.Change(state);
	}
	
	public STATE GetCurrentStateNo()
	{
		return m_StateManager.CurrentStateNo;
	}
	
	//--共通実装部分
	
	//リセット
	public void Reset()
	{
		//タイマーの初期化
		GameObject.Find("Timer").GetComponent<Timer>().Initialize();
		
		//ライフの初期化
		GameObject.Find("Life").GetComponent<Life>().Initialize();
		
		//ライフイメージの初期化
		GameObject.Find("Lifes").GetComponent<LifeImage>().Initialize();
		
		//報酬の初期化
		GameObject.Find("Reward").GetComponent<Reward>().InitSprite();
		
		//バトルフィールドの剣を削除する
		GameObject.Find("Steward").GetComponent<Steward>().DestroyFlyAway();
		
		//リザルトのシーン遷移
		GameObject.Find("Score").GetComponent<Result>().InitializeForGame();	
		
		// Uses the SoundManager found in Start, so Reset must not run before Start.
		SoundManager.FadeOutSwitcher("ToInGame");
	}	

}
