/*
 * Passes straight on to play on its first Update, so Init, Start and Play follow each other across
 * frames.
 */
using UnityEngine;

public class GameState_Start : State<GameController> {
	
	public override void OnEnter(){
	}
	
	public override void OnExit(){
	}
	
	void Update() 
	{
		Owner.ChangeState( GameController.STATE.PLAY );
	}
}
