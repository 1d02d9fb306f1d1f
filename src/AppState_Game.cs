/*
 * In game: the title menu is closed by MENU's exit. Unless a game is already under way (back from
 * the ranking over the result, where the game is shown at once), the controller's game start flow
 * runs and the game is shown behind the black when its fade-out completes.
 */
using UnityEngine;

public class AppState_Game : State<ApplicationManager>
{
	public override void OnEnter()
	{
		if( App.GameControl.GetCurrentStateNo() == GameController.STATE.WAIT )
		{
			App.GameControl.RequestGameStart( delegate() { App.GameControl.SetGameVisible(true); } );
		}
		else
		{
			App.GameControl.SetGameVisible(true);
		}
	}
	
	public override void OnExit()
	{
	}
}
