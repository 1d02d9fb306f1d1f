/*
 * Resets the owning controller on entry, and on its first Update hands over to the start state.
 */
using UnityEngine;

public class GameState_Init : State<GameController> {
	
	public override void OnEnter(){
		Owner.Reset();
	}
	
	public override void OnExit(){
	}
	
	void Update() 
	{
		Owner.ChangeState( GameController.STATE.START );
	}
}
