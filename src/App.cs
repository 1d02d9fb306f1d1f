/*
 * Global access to the application's parts, filled by ApplicationManager.Awake.
 */
using System;
using UnityEngine;

public static class App
{
	/// <summary>
	/// Set in ApplicationManager.Awake; another object's Awake may run before it and find null
	/// here, so read these from Start or later.
	/// </summary>
	public static UIManager UI;
	public static StateManager<ApplicationManager.STATE, ApplicationManager> State;
	public static RankingController Ranking;
	
	public static GameController GameControl
	{
		// A null BaseInstance gives null; an instance that is not a GameController makes the cast
		// throw.
		get { return (GameController)GameControllerBase.BaseInstance; }
	}
	
	//ウェブビュー生成
	public static WebViewObject CreateWebView(string url, Action<string> onEvent, bool visible)
	{
		GameObject obj = new GameObject("WebViewObject");
		WebViewObject webView = obj.AddComponent<WebViewObject>();
		webView.Init(onEvent);
		webView.LoadURL(url);
		webView.SetVisibility(visible);
		return webView;
	}
}
