/*
 * Keeps the states of an owner as components on its GameObject. Change exits and disables the
 * current state, then enables and enters the new one; a change to the current state does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StateManager<TState, TOwner> where TOwner : MonoBehaviour
{
	private Dictionary<TState, State<TOwner>> m_States = new Dictionary<TState, State<TOwner>>();
	private State<TOwner> m_Current;
	private TState m_CurrentStateNo;
	
	public TState CurrentStateNo
	{
		get { return m_CurrentStateNo; }
	}
	
	public void AddState(TState state, Type type, TOwner owner)
	{
		State<TOwner> com = (State<TOwner>)owner.gameObject.AddComponent(type);
		com.Owner = owner;
		com.enabled = false;
		m_States[state] = com;
	}
	
	public void Change(TState state)
	{
		State<TOwner> next;
		if( !m_States.TryGetValue(state, out next) || next == m_Current )
		{
			return;
		}
		
		if( m_Current != null )
		{
			m_Current.OnExit();
			m_Current.enabled = false;
		}
		
		m_Current = next;
		m_CurrentStateNo = state;
		next.enabled = true;
		next.OnEnter();
	}
}
