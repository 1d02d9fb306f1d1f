// Stand-in for the web view plug-in (WebViewObject): prints what it would show; Deliver passes a page
// event (e.g. a tapped link) to the Init callback.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	static readonly List<WebViewObject> s_Views = new List<WebViewObject>();
	Action<string> m_Callback;

	public string Url { get; private set; }
	public bool Visible { get; private set; }

	// The most recent web view that is still alive.
	public static WebViewObject Last
	{
		get
		{
			s_Views.RemoveAll(v => v == null);
			return s_Views.Count > 0 ? s_Views[s_Views.Count - 1] : null;
		}
	}

	public void Init(Action<string> callback)
	{
		m_Callback = callback;
		s_Views.Add(this);
	}

	public void LoadURL(string url)
	{
		Url = url;
		Debug.Log("WebView: load " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Debug.Log("WebView: margins " + left + " " + top + " " + right + " " + bottom);
	}

	public void SetVisibility(bool visible)
	{
		Visible = visible;
		Debug.Log("WebView: visible " + visible.ToString().ToLower());
	}

	public void Deliver(string message)
	{
		Debug.Log("WebView: event " + message);
		if (m_Callback != null) m_Callback(message);
	}
}
