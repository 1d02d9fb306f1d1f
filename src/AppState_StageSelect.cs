/*
 * The stage-select screen is open while in this state.
 */
using UnityEngine;

public class AppState_StageSelect : State<ApplicationManager>
{
	public override void OnEnter()
	{
		App.UI.StageSelect.Open();
	}
	
	public override void OnExit()
	{
		App.UI.StageSelect.Close();
	}
}
