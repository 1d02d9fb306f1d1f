/*
 * Leaving pause clears ActionHelper.onPause, the flag the menu controller raises when a button is
 * touched.
 */
using UnityEngine;

public class GameState_Pause : State<GameController> 
{
	public override void OnEnter()
	{
	}
	
	public override void OnExit()
	{
		ActionHelper.onPause = false;
	}
	
	void Update()
	{
	}
}
