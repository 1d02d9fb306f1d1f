/*
 * Opens the privacy policy in a web view with language and app query parameters and turns native
 * ads off while it is shown. Close destroys the web view and turns ads back on, and the caller
 * chooses which object and method the close button calls.
 */
using UnityEngine;

public class UIPrivacyPolicy : UIController {
	
	[SerializeField]
	private UIButtonMessage m_CloseButtonMessage;


	private WebViewObject m_WebView;


	public const string POLICY_URL = "http://publisher.example/app/privacypolicy/";
	

	//---------------------------------------
	//	開く
	//--------------------------------------
	public override void Open()
	{
		m_WebView = App.CreateWebView( POLICY_URL + "?lang=" + ApplicationManager.CurrentLangQuery + "&app=" + Property.BundleIdentifier, OnEvent, true );
		if( m_WebView != null ) {
			float div_rate = 0.2f;
			if( App.GameControl.LandscapeMode ) {
				div_rate = 0.1f;				// 横持ち時はPAUSEMENU等と同サイズなので画面の低い部分のみに範囲を制限する
			}
			// The bottom margin comes from the screen width: 20% in portrait and 10% in landscape,
			// so a 1080-wide portrait screen reserves 216 pixels.
			int resize_y = (int)(Screen.width * div_rate);
			m_WebView.SetMargins(0, 0, 0, resize_y);	// パネルサイズによる調整時間
		}

		Native.enableAds(false);
		base.Open();
	
	}
	void OnEvent(string message){
		// Links sent from the page that contain "http" go to the external browser.
		if(message.Contains("http")){
			Application.OpenURL(message);
		}
	}

	//---------------------------------------
	//	閉じる
	//---------------------------------------
	public override void Close()
	{
		if( m_WebView != null )
		{
			DestroyObject( m_WebView.gameObject );
		}
		Native.enableAds(true);
		base.Close();
	}
	
	public void SetCloseButtonEvent( GameObject target, string func_name )
	{
		// Without a close button message set in the inspector, the call does nothing.
		if( m_CloseButtonMessage == null )
		{
			return;
		}
		
		m_CloseButtonMessage.target = target;
		m_CloseButtonMessage.functionName = func_name;
	}
}
