/*
 * In game: the title menu is closed by MENU's exit; the game is shown and, unless a game is already
 * under way (back from the ranking over the result), the controller's game start flow runs.
 */
using UnityEngine;

public class AppState_Game : State<ApplicationManager>
{
	public override void OnEnter()
	{
		App.GameControl.SetGameVisible(true);
		if( App.GameControl.GetCurrentStateNo() == GameController.STATE.WAIT )
		{
			App.GameControl.RequestGameStart();
		}
	}
	
	public override void OnExit()
	{
	}
}
