/*
 * An idle state: nothing runs here until the owner changes state.
 */
using UnityEngine;

public class GameState_Wait : State<GameController>
{
    public override void OnEnter(){
	}
	
	public override void OnExit(){
	}
	
	void Update(){
	}
}
