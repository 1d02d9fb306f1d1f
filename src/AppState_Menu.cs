/*
 * The title: a game left over (not WAIT) is reset as the title fade does, the game is hidden and
 * the title menu opens. The first Update, after the sound manager's own first-frame setup, starts
 * the title BGM.
 */
using UnityEngine;

public class AppState_Menu : State<ApplicationManager>
{
	bool m_PlayBGM;
	
	public override void OnEnter()
	{
		if( App.GameControl.GetCurrentStateNo() != GameController.STATE.WAIT )
		{
			App.GameControl.SendMessage("OnCompleteTitleFadeOut");
		}
		App.GameControl.SetGameVisible(false);
		App.UI.Menu.Open();
		m_PlayBGM = true;
	}
	
	public override void OnExit()
	{
		App.UI.Menu.Close();
	}
	
	void Update()
	{
		if( m_PlayBGM )
		{
			m_PlayBGM = false;
			SoundManager.Instance.StopBGMInGame();
			SoundManager.Instance.PlayBGM(0);
		}
	}
}
