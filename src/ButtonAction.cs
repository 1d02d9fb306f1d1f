/*
 * Handles menu and pause buttons. Each scene change fades the music through the SoundManager,
 * fades the camera to black over 1.5 seconds, and loads the next scene only in the fade's
 * completion callback. Retry and Title first restore normal time and destroy the "SaveParam"
 * object. StopTime and StartTime pause and resume the game.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour {

	SoundManager SoundManager;
	CameraFade CameraFade;

	Stage Stage;

	void Start () {
		SoundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager>();
		CameraFade = GetComponent<CameraFade>();
	}

	void PlayStart()
	{
		SoundManager.FadeOutSwitcher("ToInGame");
		CameraFade.StartAlphaFade(Color.black, false, 1.5f, 0.0f, () => {
			Application.LoadLevel("Stage1");
		});
	}
	
	void Retry()
	{
		// Time.timeScale is static and survives a scene load, so a paused game (timeScale 0) must
		// be reset before leaving.
		Time.timeScale = 1;

		Destroy(GameObject.Find("SaveParam"));

		SoundManager.FadeOutSwitcher("ToInGame");
		CameraFade.StartAlphaFade(Color.black, false, 1.5f, 0.0f, () => {
			Application.LoadLevel("Stage1");
		});

	}
	
	void Title()
	{
		Time.timeScale = 1;

		Destroy(GameObject.Find("SaveParam"));

		SoundManager.FadeOutSwitcher("ToTitle");
		CameraFade.StartAlphaFade(Color.black, false, 1.5f, 0.0f, () => {
			Application.LoadLevel("Title");
		});
	}
	
	void StopTime()
	{
		Time.timeScale = 0;

		// StartTime moves "Stop" back down by the same 14.5 units, so the two calls must alternate
		// to keep its position.
		GameObject.Find("Stop").transform.Translate(0, 14.5f, 0);
	}

	void StartTime()
	{
		Time.timeScale = 1;
		
		GameObject.Find("Stop").transform.Translate(0, -14.5f, 0);
	}

}
