/*
 * The title menu: Start begins a game, Ranking fades to the ranking, Sound opens the sound switch,
 * Share opens the SNS menu. While open it shows a header web view of the studio's pick-up page.
 */
using UnityEngine;

public class UIMenu : UIController
{
	private WebViewObject m_WebView;
	
	protected override void OnEnter()
	{
		CreateHeaderWebView();
	}
	
	protected override void OnExit()
	{
		DestroyWebView();
	}
	
	private void OnPushStart()
	{
		OnButtonPush( delegate() {
			App.State.Change(ApplicationManager.STATE.GAME);
		});
	}
	
	private void OnPushRanking()
	{
		OnButtonPush( delegate() {
			App.UI.FadeOut( delegate() {
				App.State.Change(ApplicationManager.STATE.RANKING);
			});
		});
	}
	
	private void OnPushSound()
	{
		App.UI.Sound.Open();
	}
	
	private void OnPushShare()
	{
		App.UI.SNSMenu.ResultMode = false;
		App.UI.SNSMenu.Open();
	}
	
	//------------------------------------------------------------------------------------------
	// ヘッダーのウェブビュー
	//------------------------------------------------------------------------------------------
	public void CreateHeaderWebView()
	{
		if( m_WebView != null || !gameObject.activeSelf || !Native.IsConnectedNetwork() )
		{
			return;
		}
		m_WebView = App.CreateWebView( Property.ApiUrl + "ads/pickuplist?lang=" + ApplicationManager.CurrentLangQuery +
				"&app=" + Property.BundleIdentifier + "&window=header&market=" + GameControllerBase.MarketName(),
				OnEvent, true );
		m_WebView.SetMargins(0, 0, 0, (int)(Screen.height - Screen.width * 0.2f));
	}
	
	public void DestroyWebView()
	{
		if( m_WebView != null )
		{
			DestroyObject( m_WebView.gameObject );
			m_WebView = null;
		}
	}
	
	private void OnEvent(string message)
	{
		if( message.Contains("http") )
		{
			Application.OpenURL(message);
		}
	}
}
