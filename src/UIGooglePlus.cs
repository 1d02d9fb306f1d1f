/*
 * Google+ share: OnPushShare asks the game controller for the (result) Google+ message and shares
 * it through the Google+ share address.
 */
using System;
using UnityEngine;

public class UIGooglePlus : UIController
{
	private bool m_ResultMode;
	
	public bool ResultMode
	{
		get { return m_ResultMode; }
		set { m_ResultMode = value; }
	}
	
	public void OnPushShare()
	{
		Native.SNSTrackPageView("/googleplus");
		App.GameControl.SendMessage(m_ResultMode ? "OnRequestCreateResultGooglePlusMessage" : "OnRequestCreateGooglePlusMessage");
		Application.OpenURL("https://plus.google.com/share?text=" + Uri.EscapeDataString(App.GameControl.GooglePlusMessage));
		if( gameObject.activeSelf )
		{
			Close();
		}
	}
	
	private void OnPushClose()
	{
		Close();
	}
}
