/*
 * Pause menu that attaches its buttons to handlers by child path and shows either the plain button
 * panel or the stage-select panel, depending on the game mode. It also saves and displays the
 * score reached before pausing. Each overlay it opens (recommended apps, privacy policy, how-to)
 * is given this object and a handler name to call on close, and those handlers close the overlay
 * and reset ButtonLock. Retry and return-to-title stop the Stage before handing over to the base
 * class.
 */
using UnityEngine;


public class UIPauseMenu : UIRetryMenuBase
{				
	/// <summary>
	/// True until SetScore has run once; the Result initialisation calls happen only on that first
	/// call.
	/// </summary>
	private bool Flg = true;
	private GameObject	m_PanelButton;
	private GameObject	m_PanelButtonStageSelect;
	/// <summary>
	/// Each entry pairs a child path with a handler name attached in Awake, so the names here must
	/// match the private methods below exactly.
	/// </summary>
	private ButtonCallbackInfo[] m_ButtonInfo = new ButtonCallbackInfo[]
	{		
			new ButtonCallbackInfo( "Panel Button/Button Title", 	"OnPushReturnTitle" ),
			new ButtonCallbackInfo( "Panel Button/Button Retry", 	"OnPushRetry" ),
			new ButtonCallbackInfo( "Panel Button/HowTo", 			"OnPushHowTo" ),
			new ButtonCallbackInfo( "Panel Button/RecommendApplication", 	"OnPushRecommendApplication" ),
			new ButtonCallbackInfo( "Panel Button/Pricy", 			"OnPushPrivacyPlicy" ),
			
			new ButtonCallbackInfo( "Panel Button StageSelect/Button Title", 	"OnPushReturnTitle" ),
			new ButtonCallbackInfo( "Panel Button StageSelect/Button Retry", 	"OnPushRetry" ),
			new ButtonCallbackInfo( "Panel Button StageSelect/Button StageSelect", "OnPushStageSelect" ),
			new ButtonCallbackInfo( "Panel Button StageSelect/HowTo", 			"OnPushHowTo" ),
			new ButtonCallbackInfo( "Panel Button StageSelect/RecommendApplication", 	"OnPushRecommendApplication" ),
			new ButtonCallbackInfo( "Panel Front/Button Close", 	"OnPushClose" ),
	};
	
	void Awake()
	{
		for( int i=0; i<m_ButtonInfo.GetLength(0); i++ )
		{
			AttachEventToButtonMessage( ref m_ButtonInfo[i] );
		}
		// Both panels must exist under these names; Open hides whichever one does not fit the
		// current mode.
		m_PanelButton = transform.FindChild( "Panel Button" ).gameObject;
		m_PanelButtonStageSelect = transform.FindChild( "Panel Button StageSelect" ).gameObject;
		
	}
	
	

	
	
	public override void Open()
	{
		base.Open();
		
		if( App.GameControl.UseStageSelect )
		{
			NGUITools.SetActive( m_PanelButton, false );
		}
		else
		{
			NGUITools.SetActive( m_PanelButtonStageSelect, false );
			
			int score = 0;
			// The score is taken from the stage only while paused mid-play. Being on stage 5 gives
			// a score of 4.
			if (ActionHelper.onPause) {
				Stage stage = GameObject.Find("Stage").GetComponent<Stage>();
				score = stage.GetStageNum() -1;
				SetScore(score);
			}
		}
	}

	
	//------------------------------------------------------------------------------------------
	// 他社アプリをおすすめ
	//------------------------------------------------------------------------------------------
	private void OnPushRecommendApplication()
	{
	
		if( Native.IsConnectedNetwork() == false )
		{
			Native.ShowMessage(
				App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_TITLE ),
				App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE ),
				App.UI.GetCommonMessage( Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION ));
			return;
		}

		// These two markets open an external page in the browser instead of the in-app list.
		if (GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.AU_ONE) {
			Application.OpenURL("http://ac.ebis.ne.jp/tr_set.php?argument=YOUR_ARGUMENT&ai=YOUR_AD_ID");
			return;
		} else if (GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.T_STORE) {
			Application.OpenURL("http://m.neocyon.com/");
			return;
		}
		
		OnButtonPush( () =>
		{	
			App.UI.RecommendApp.Open();
			// The name given here must match OnCloseWevbiew below, since the close button calls it
			// by name on this object.
			App.UI.RecommendApp.SetCloseButtonEvent( this.gameObject, "OnCloseWevbiew" );
		} );
	}
	
	private void OnEvent(string message) {
		// Messages from the web view go to the external browser only when they contain "http".
		if (message.Contains("http")){
			Application.OpenURL(message);
		}
	}
	

	
	private void OnCloseWevbiew()
	{
		App.UI.RecommendApp.Close();
		ButtonLock = false;
	}
	
	
	//------------------------------------------------------------------------------------------
	// プライバシーポリシー
	//------------------------------------------------------------------------------------------
	private void OnPushPrivacyPlicy()
	{
		if( Native.IsConnectedNetwork() == false )
		{
			Native.ShowMessage(
				App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_TITLE ),
				App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE ),
				App.UI.GetCommonMessage( Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION ));
			return;
		}
		
		OnButtonPush( () =>
		{	
			App.UI.PrivacyPolicy.Open();
			App.UI.PrivacyPolicy.SetCloseButtonEvent( this.gameObject, "OnCloseWevbiewPrivacyPlicy" );
		} );
	}
	
	private void OnCloseWevbiewPrivacyPlicy()
	{
		App.UI.PrivacyPolicy.Close();
		ButtonLock = false;
	}
	
	//------------------------------------------------------------------------------------------
	// リトライ
	//------------------------------------------------------------------------------------------
	private void OnPushRetry()
	{
		Stage stage = GameObject.Find("Stage").GetComponent<Stage>();		
		stage.StopGame();
		base.OnPushRetry();
	}
	
	
	//------------------------------------------------------------------------------------------
	// タイトルへ戻る
	//------------------------------------------------------------------------------------------
	private void OnPushReturnTitle()
	{
		Stage stage = GameObject.Find("Stage").GetComponent<Stage>();
		// A tutorial in progress is cleared and Save.playTutorial reset before the stage is
		// stopped and the title is shown.
		if (Save.playTutorial == true) {
			stage.ClearTutorial();
			Save.playTutorial = false;
		}
		stage.StopGame();
		base.OnPushReturnTitle();
	}


	//------------------------------------------------------------------------------------------
	// あそびかた
	//------------------------------------------------------------------------------------------
	private void OnPushHowTo()
	{
		OnButtonPush( () =>
		{	
			// Dims the screen behind the how-to; OnPushCloseHowTo sets the fade back to 0.
			App.UI.DispFade( 0.7f );
			App.UI.HowTo.Open();
			App.UI.HowTo.SetCloseButtonCallbackTarget( this.gameObject );
		} );
	}
	
	private void OnPushCloseHowTo()
	{
		App.UI.DispFade( 0.0f );
		App.UI.HowTo.Close();
		ButtonLock = false;
	}
	
	//------------------------------------------------------------------------------------------
	// ポーズメニューを閉じる
	//------------------------------------------------------------------------------------------
	private void OnPushClose()
	{
		// Unpauses before closing, tells the game controller through SendMessage that the menu has
		// closed, and then resets the button lock.
		OnButtonPush( () =>
		{
			GameController.SetPause( false );
			Close();
			App.GameControl.SendMessage( "OnRequestClosePauseMenu" );
			ButtonLock = false;
		} );
	}


	/// <summary>
	/// Keeps the higher of the score and the saved ranking point, saving only when the new score is
	/// equal or higher, then shows both. A score of 4 against a saved 6 leaves 6 and displays 4 and
	/// 6, while a score of 7 saves 7.
	/// </summary>
	public void SetScore(int score)
	{
		if (SaveData.SystemSaveData.CurrentRankingPoint <= score) {
			SaveData.SystemSaveData.CurrentRankingPoint = score;
			SaveData.Save();
		}	//中断前の得点のほうが多かったらそのままにして表示

		GameObject objScore = GameObject.Find("Score");
		Result result = objScore.GetComponent<Result> ();
		
		if (Flg) {
			result.SetInitForPause();
			result.SetInitForHiScore();
			Flg = false;
		}
		result.DisplayPause(score, SaveData.SystemSaveData.CurrentRankingPoint);
		return;
	}

}
