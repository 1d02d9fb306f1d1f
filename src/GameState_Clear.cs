/*
 * Shows the clear result once per entry into the state: the first Update after OnEnter opens the
 * result screen, and the flag blocks repeats.
 */
using UnityEngine;

public class GameState_Clear : State<GameController> {

    bool m_Flag;
	
	public override void OnEnter(){
        m_Flag = false;
	}
	
	public override void OnExit(){
	}
	
	void Update(){
        if (!m_Flag) {

            int _Score = 100;//Total score
            int _Heart = 10;//Remaining heart
            Stage _Stage = GameObject.Find("Stage").GetComponent<Stage>();
            // Score is the stage number minus one, so stage 5 reports 4.
            _Score = (_Stage.GetStageNum() - 1);
            App.UI.CreateResult(_Score, _Heart, true);

            m_Flag = true;
        }
	}
}
