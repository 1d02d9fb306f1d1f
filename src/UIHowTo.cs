/*
 * How to play. Its close button sends OnPushCloseHowTo to the object that opened it.
 */
using UnityEngine;

public class UIHowTo : UIController
{
	[SerializeField]
	private UIButtonMessage m_CloseButtonMessage;
	
	public void SetCloseButtonCallbackTarget(GameObject target)
	{
		m_CloseButtonMessage.target = target;
		m_CloseButtonMessage.functionName = "OnPushCloseHowTo";
	}
}
