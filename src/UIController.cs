/*
 * Base of the NGUI screens: Open clears ButtonLock, activates the screen and calls OnEnter; Close
 * calls OnExit and deactivates it. OnButtonPush runs a button's action unless ButtonLock is set,
 * and sets it.
 */
using System;
using UnityEngine;

public class UIController : MonoBehaviour
{
	private bool m_ButtonLock;
	
	public bool ButtonLock
	{
		get { return m_ButtonLock; }
		set { m_ButtonLock = value; }
	}
	
	public virtual void Open()
	{
		m_ButtonLock = false;
		gameObject.SetActive(true);
		OnEnter();
	}
	
	public virtual void Close()
	{
		OnExit();
		gameObject.SetActive(false);
	}
	
	protected virtual void OnEnter()
	{
	}
	
	protected virtual void OnExit()
	{
	}
	
	protected void OnButtonPush(Action action)
	{
		if( m_ButtonLock )
		{
			return;
		}
		m_ButtonLock = true;
		action();
	}
}
