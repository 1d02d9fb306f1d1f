/*
 * The ranking screen is open while in this state.
 */
using UnityEngine;

public class AppState_Ranking : State<ApplicationManager>
{
	public override void OnEnter()
	{
		App.UI.Ranking.Open();
	}
	
	public override void OnExit()
	{
		App.UI.Ranking.Close();
	}
}
