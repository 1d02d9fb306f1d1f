/*
 * Dialog for entering the ranking user name. It dims the screen while open, checks the name, saves
 * it and sends the score, then runs the action the caller registered for OK or Cancel. It can also
 * open the privacy policy, removing the menu's header web view while the policy is shown.
 */
using UnityEngine;
using System.Text.RegularExpressions;



public class UIRegisterRanking : UIController {
	
	
	private System.Action	m_PushOKButtonAction;
	private System.Action	m_PushCancelButtonAction;


	[SerializeField]
	private UIInput			m_UIInput;
	[SerializeField]
	private GameObject		m_NameAlert;
	
	
	
	//----------------------------------------
	//	開く
	//----------------------------------------
	protected override void OnEnter()
	{
		if( App.UI != null )
		{
			App.UI.DispFade( 0.7f );
		}
	}
	
	
	//----------------------------------------
	//	閉じる
	//----------------------------------------
	protected override void OnExit()
	{
		if( App.UI != null )
		{
			App.UI.DispFade( 0.0f );
		}
	}
	
	
	
	//========================================
	//	入力された名前が正規表現通り英大小文字と数字だけで構成されているか判定
	//========================================
	private bool CheckInputName( string user_name )
	{
		// Accepts only ASCII letters and digits: "Player1" passes, while an empty name, "ab_c" and
		// names with spaces or non-ASCII characters fail.
		if( user_name.Length == 0 )
		{
			return false;
		}
		
		//サロゲートペアチェック
		for (int i = 0; i < user_name.Length; i++) {
			if (System.Char.IsSurrogate (user_name, i)) {
				return false;
			}
		}
		
		//正規表現チェック
		Match match = Regex.Match( user_name, @"^[0-9A-Za-z]+$" );
		if( match.Success == false )
		{
			return false;
		}

		return true;
	}
	
	//========================================
	//	OKボタン
	//========================================
	private void OnPushOKButton()
	{
		OnButtonPush( delegate() {
			string user_name =  m_UIInput.label.text;
			
			// An invalid name shows m_NameAlert; ButtonLock is reset only when that alert's OK
			// button calls OnPushNameAlertOKButton.
			if( CheckInputName( user_name ) )
			{
				// The lock is set and left set on success, because the dialog closes right
				// afterwards.
				ButtonLock = true;
				SaveData.SystemSaveData.UserName = user_name;
				SaveData.Save();
				
				// The score is sent only when the saved ranking point is not the error marker.
				if (SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE) {
					App.Ranking.sendData ();
				}
				
				Close();
				if( m_PushOKButtonAction != null )
				{
					// The registered OK action runs after Close.
					m_PushOKButtonAction();
				}
			}
			else
			{
				//アラート
				NGUITools.SetActive(m_NameAlert, true);
			}
			
		});
	}
	
	//========================================
	//	キャンセルボタン
	//========================================
	private void OnPushCancelButton()
	{
		OnButtonPush( delegate() {
			Close();
			ButtonLock = false;
			if( m_PushCancelButtonAction != null )
			{
				m_PushCancelButtonAction();
			}
		});
	}

	//========================================
	//	ネームエラー
	//========================================
	private void OnPushNameAlertOKButton()
	{
		NGUITools.SetActive(m_NameAlert, false);
		ButtonLock = false;
	}
	
	//========================================
	//	アクション登録
	//========================================
	public void SetActionPushOKButton( System.Action action )
	{
		m_PushOKButtonAction = action;
	}
	public void SetActionPushCancelButton( System.Action action )
	{
		m_PushCancelButtonAction = action;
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
		
		OnButtonPush( delegate()
		{	
			// The menu's header web view is removed before the policy opens and is recreated in
			// OnCloseWevbiewPrivacyPlicy.
			App.UI.Menu.DestroyWebView();
			App.UI.PrivacyPolicy.Open();
			App.UI.PrivacyPolicy.SetCloseButtonEvent( this.gameObject, "OnCloseWevbiewPrivacyPlicy" );
		} );
	}
	private void OnCloseWevbiewPrivacyPlicy()
	{
		App.UI.PrivacyPolicy.Close();
		App.UI.Menu.CreateHeaderWebView();
		ButtonLock = false;
	}
}
