/*
 * Keeps one persistent object that plays all of the game's audio: title and result music (a
 * one-shot intro followed by a looping part), in-game music, sound effects and the princess's
 * voice lines. It creates its audio sources in Awake, and Update copies the shared SoundVolume
 * values onto them every frame. Scene changes are requested through FadeOutSwitcher. FadeOut then
 * lowers the volume frame by frame and, once the music reaches zero, stops and starts the right
 * tracks. FirstTime runs once, on the first Update, to start music that matches the scene that was
 * already loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour{
	static Dictionary<string,int> bg;
	static Dictionary<string,int> bh;
	protected static SoundManager instance;
	
	public SoundVolume volume = new SoundVolume();
	
	// BGM
	AudioSource BGMsource;    //Level Start ~ Loop
	AudioSource BGMsourceLoop;//
	// In-Game BGM (Two sources to switch seamlessly)
	AudioSource[] BGMInGameLoop = new AudioSource[2];
	/// <summary>
	/// Holds which of the two in-game sources gets the next track. 999 means nothing has been
	/// queued yet, so PlayInGameBGM starts source 0 at once.
	/// </summary>
	int InGameBGMPlaying = 999; // 0 = switch to 1,  1 = switch to 0, 999 의미 initial (exit by 0 or 1).
	// SE
	AudioSource[] SEsources = new AudioSource[6];
	int SEComingScale;
	// Princess Voice
	AudioSource[] PrincessSources = new AudioSource[2];
	AudioSource PrincessKickSource;
	// Clips
	public AudioClip[] BGM; // 0 = Title, 1 = Ingame, 2 = Result
	public AudioClip[] BGMLoop; 
	public AudioClip[] InGameBGM;
	public AudioClip[] SE;
	public AudioClip[] SEComing;
	public AudioClip SEKick;
	public AudioClip[] VoiceSuccess;
	public AudioClip[] VoiceFault;
	public AudioClip[] VoiceRestart;
	public AudioClip[] VoiceStageChange;
	public AudioClip[] VoiceResult;
	bool IsFadeOut = false;
	string State = "";
	// Default Sound Setting for In-game
	bool IsFirstTime = true;
	string CurrentScene = "";
	int ResultSwitch = 0;
	int ResultVoiceSwitch = 0;
	int InGameIdx = 0;
	/// <summary>
	/// Finds the instance lazily and caches it. It logs an error and returns null if no
	/// SoundManager exists in the scene.
	/// </summary>
	public static SoundManager Instance {
		get {
			if (instance == null) {
				instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				if (instance == null) {
					Debug.LogError ("SoundManager Instance Error");
				}
			}
			return instance;
		}
	}
	void Awake()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("SoundManager");
        // Duplicates are found by tag. When more than one object carries the tag, this one is
        // destroyed; otherwise it survives scene loads.
        if (objs.Length > 1) 
		{
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
		// BGM
		BGMsource = gameObject.AddComponent<AudioSource>();
		BGMsource.loop = false;
		BGMsource.playOnAwake = false;
		BGMsourceLoop = gameObject.AddComponent<AudioSource>();
		BGMsourceLoop.loop = true;
		BGMsourceLoop.playOnAwake = false;
		for(int j = 0 ; j < 2 ; j++)
		{
			BGMInGameLoop[j] = gameObject.AddComponent<AudioSource>();
			BGMInGameLoop[j].loop = true;
			BGMInGameLoop[j].playOnAwake = false;
		}
		// SE
		for(int i = 0 ; i < 6 ; i++)
		{
			SEsources[i] = gameObject.AddComponent<AudioSource>();
			SEsources[i].playOnAwake = false;
		}
		// Princess
		for(int i = 0 ; i < 2 ; i++)
		{
			PrincessSources[i] = gameObject.AddComponent<AudioSource>();
			PrincessSources[i].loop = false;
			PrincessSources[i].playOnAwake = false;
		}
		PrincessKickSource = gameObject.AddComponent<AudioSource>();
		PrincessKickSource.loop = false;
		PrincessKickSource.playOnAwake = false;
		CurrentScene = Application.loadedLevelName;
		volume.Init();
	}
	void Update ()
	{
		// Mute On/Off
		volume.Mute = !SaveData.SystemSaveData.BGEnabled;
		BGMsource.mute = volume.Mute;
		BGMsourceLoop.mute = volume.Mute;
        BGMInGameLoop[0].mute = volume.Mute;
        BGMInGameLoop[1].mute = volume.Mute;
        foreach(AudioSource audio in SEsources)
			audio.mute = volume.Mute;
		// Princess
		foreach(AudioSource audio in PrincessSources)
			audio.mute = volume.Mute;
		PrincessKickSource.mute = volume.Mute;
		// Change Volume
		BGMsource.volume = volume.BGM;
		BGMsourceLoop.volume = volume.BGM;
        BGMInGameLoop[0].volume = volume.BGM;
        BGMInGameLoop[1].volume = volume.BGM;
        foreach(AudioSource audio in SEsources)
			audio.volume = volume.SE;
		// Princess
		foreach(AudioSource audio in PrincessSources)
			audio.volume = volume.Princess;
		PrincessKickSource.volume = volume.Princess;
        // Fade-Out. Blocking by latest call.
        if (IsFadeOut) FadeOut(this.State);
        // First Time Setting.
        if (IsFirstTime) FirstTime();
	}
	public void PlayBGM(int index)
	{
		// Returns early when this intro clip is already loaded, so asking again for the current
		// track does not restart it.
		if(index < 0 || index >= BGM.Length)
			return;
	
		if(BGMsource.clip == BGM[index]) 
			return;
		
		// For title (0) and result (2), a zero ResultSwitch restarts the intro. A nonzero value
		// keeps the intro silent and jumps straight to the loop.
		if(index == 0 || index == 2)
		{
			// Prevent Restart
			if(ResultSwitch == 0)
			{
				BGMsource.Stop();
				BGMsource.clip = BGM[index];
				BGMsource.Play();
			}
		}
		
		if(index == 1)
			BGMsource.Stop();
		
		// ResultSwitch offsets the loop clip. For example, index 2 with ResultSwitch 1 plays
		// BGMLoop[3].
		BGMsourceLoop.clip = BGMLoop[index+ResultSwitch];
		
		if(index == 0 || index == 2)
		{
			// Prevent Restart
			if(ResultSwitch == 0)
				BGMsourceLoop.PlayDelayed(BGMsource.clip.length);
			else
				BGMsourceLoop.Play();
		}
		else
			BGMsourceLoop.Play();
		
		// The offset applies to one call only.
		ResultSwitch = 0;
	}
	
	public void StopBGM()
	{
		BGMsource.Stop();
		BGMsource.clip = null;
		
		BGMsourceLoop.Stop();
		BGMsourceLoop.clip = null;
	}
	
	public void PlayInGameBGM()
	{
		if(InGameIdx < 0 || InGameIdx >= InGameBGM.Length)
			return;
		
		// Alternates between two sources. The playing source has its loop turned off so it
		// finishes its current pass. The other source starts after the time that remains: with a
		// 30 s clip at 12 s, the new track begins 18 s later.
		if(InGameBGMPlaying == 999)
		{	
			BGMInGameLoop[0].clip = InGameBGM[InGameIdx];
			BGMInGameLoop[0].Play();
			InGameBGMPlaying = 1;
		}
		else if(InGameBGMPlaying == 1)
		{
			BGMInGameLoop[0].loop = false;
			
			BGMInGameLoop[1].clip = InGameBGM[InGameIdx];
			BGMInGameLoop[1].loop = true;
			BGMInGameLoop[1].PlayDelayed(BGMInGameLoop[0].clip.length - BGMInGameLoop[0].time);
			InGameBGMPlaying = 0;
		}
		else if(InGameBGMPlaying == 0)
		{
			BGMInGameLoop[1].loop = false;
			
			BGMInGameLoop[0].clip = InGameBGM[InGameIdx];
			BGMInGameLoop[0].loop = true;
			BGMInGameLoop[0].PlayDelayed(BGMInGameLoop[1].clip.length - BGMInGameLoop[1].time);
			InGameBGMPlaying = 1;
		}
	}
	
	public void StopBGMInGame()
	{
		BGMInGameLoop[0].Stop();
		BGMInGameLoop[0].clip = null;
		// Loop is set back to true because switching tracks turns it off. Resetting to 999 makes
		// the next call start fresh on source 0.
		BGMInGameLoop[0].loop = true;
		
		BGMInGameLoop[1].Stop();
		BGMInGameLoop[1].clip = null;
		BGMInGameLoop[1].loop = true;
		
		InGameIdx = 0;
		InGameBGMPlaying = 999;
	}
	
	// Play SE
	public void PlaySE(int index)
	{
		if(index < 0 || index >= SE.Length)
			return;
	
		// Uses the first idle source of the six. If all six are busy, the effect is dropped.
		foreach(AudioSource audio in SEsources)
		{
			if(!audio.isPlaying)
			{
				audio.clip = SE[index];
				audio.Play();
				return;
			}
		}
	}

	public void PlayComingSE()
	{
		foreach(AudioSource audio in SEsources)
		{
			if(!audio.isPlaying)
			{
				// Each successful play moves one step up the SEComing list and stops at index 14,
				// so the list needs at least 15 clips. InitComingSE starts the list over. When
				// every source is busy, the step does not advance.
				audio.clip = SEComing[SEComingScale];
				audio.Play();
				SEComingScale++;
				
				if(SEComingScale > 14)
					SEComingScale = 14;
				
				return;
			}
		}
	}
	public void InitComingSE()
	{
		SEComingScale = 0;
	}
	
	public void PlayKickSE()
	{
		// The kick has its own source, so it never takes an effect or voice slot and cuts off its
		// own earlier kick.
		PrincessKickSource.clip = SEKick;
		PrincessKickSource.Play();
	}
	
	// Play Two SE
	public void PlayDoubleSE(int index1, string status)
	{
		// Magic Sound
		if(index1 < 0 || index1 >= SE.Length)
			return;
	
		// Stays 0 when no effect source is free, so the voice then plays without delay.
		float length = 0;
	
		// Play Magic SE
		foreach(AudioSource audio in SEsources)
		{
			if(!audio.isPlaying)
			{
				audio.clip = SE[index1];
				audio.PlayDelayed(0.2f); // Sound is late 0.2 second.
				
				length = audio.clip.length;
				break;
			}
		}

		// Princess Voice
		int rand;
		switch(status)
		{
			case "Success" :
				rand = Random.Range(0, VoiceSuccess.Length);
				foreach(AudioSource audio in PrincessSources)
				{
					if(!audio.isPlaying)
					{
						audio.clip = VoiceSuccess[rand];
						// The voice starts half the effect's length after the call. For a 1.0 s
						// magic sound that is 0.5 s, while the effect itself starts at 0.2 s.
						audio.PlayDelayed(length/2);
						break;
					}
				}
				break;
			case "FaultOver" :
				rand = Random.Range(0, VoiceFault.Length);
				foreach(AudioSource audio in PrincessSources)
				{
					if(!audio.isPlaying)
					{
						audio.clip = VoiceFault[rand];
						audio.PlayDelayed(length/2);
						break;
					}
				}
				break;
			
			case "FaultLess" :
				foreach(AudioSource audio in PrincessSources)
				{
					if(!audio.isPlaying)
					{
						// Always uses the first restart clip, not a random one.
						audio.clip = VoiceRestart[0];
						audio.PlayDelayed(length/2);
						break;
					}
				}
				break;
			
			case "StageChange" :
				rand = Random.Range(0, VoiceStageChange.Length);
				foreach(AudioSource audio in PrincessSources)
				{
					if(!audio.isPlaying)
					{
						audio.clip = VoiceStageChange[rand];
						audio.PlayDelayed(length/2);
						break;
					}
				}
				break;
			
			case "GameOver" :
			// No SE ;;
			break;
		}
	}

	public void StopSE()
	{
		foreach(AudioSource audio in SEsources)
		{
			audio.Stop();
			audio.clip = null;
		}
	}
	
	public void StopPrincessSE()
	{
		foreach(AudioSource audio in PrincessSources)
		{
			audio.Stop();
			audio.clip = null;
		}
	}
	
	/// <summary>
	/// Only records the request; Update drives the fade on the frames that follow.
	/// </summary>
	public void FadeOutSwitcher(string _state)
	{
		IsFadeOut = true;
		this.State = _state;
	}
	
	/// <summary>
	/// Selects the next in-game track and queues it at once through the two-source handoff.
	/// </summary>
	public void InGameSwitcher(int _idx)
	{
		InGameIdx = _idx;
		PlayInGameBGM();
	}
	public void ResultSwitcher(int _idx)
	{
		ResultSwitch = _idx;
	}
	public void ResultVoiceSwitcher(int _idx)
	{
		ResultVoiceSwitch = _idx;
	}

	void FadeOut(string _state)
	{
		// Cancel Fadeout 
		// *After scecne check. if previous status is ingame, and current status is ingame
		// *However result to ingame makes BGM volume low.
		foreach(AudioSource audio in BGMInGameLoop)
			if(_state == "ToInGame" && audio.isPlaying)
        	{
        		volume.Init();
        		IsFadeOut = false;
        		return;
        	}
		
        // Lowers by 1.1 per second. From the default 0.7, the music reaches zero after about 0.64
        // s.
        volume.BGM  -= 1.0f * Time.deltaTime * 1.1f; // 2 Seconde, 3 Seconds to 1.1f;
		volume.Princess -= 1.0f * Time.deltaTime * 1.1f;
		
		if(volume.BGM <= 0)
		{
			IsFadeOut = false;
			switch(_state)
			{
				case "ToInGame" :
					// The new in-game music is queued while the volume is at zero. Init then
					// restores the levels before the old music is stopped.
					PlayInGameBGM();
					volume.Init();
					
					StopBGM(); // Title BGM
					StopPrincessSE(); // Princess
					break;
				
				case "ToResult" :
					StopBGMInGame();
					volume.Init();
					
					StopBGM(); // InGameBGM
					
					PlayBGM(2); // Result BGM
					break;
					
				case "ToTitle" :
					StopBGM(); // Result BGM
					PlayBGM(0); // Title BGM
					volume.Init();
					
					StopBGMInGame(); // InGameBGM
					
					StopPrincessSE(); // Princess?
					break;
				
				// If want to change Fade-in again, Return volume 0.
				default :
					// Unknown states end the fade and leave the music at zero.
					volume.BGM = 0;
					break;
			}
		}
	}
	
	void FirstTime()
	{
		IsFirstTime = false;
		
		// Matches the exact scene names. Any other scene starts no music.
		CurrentScene = Application.loadedLevelName;
		
		// Default First Time
		if(CurrentScene == "Title")
		{
			BGMsource.clip = BGM[0];
			BGMsource.Play();
			
			BGMsourceLoop.clip = BGMLoop[0];
			BGMsourceLoop.PlayDelayed(BGMsource.clip.length);
		}
		// For reload scene.
		else if(CurrentScene == "Stage1")
		{
			PlayInGameBGM();
		}
		else if(CurrentScene == "Stage_Clickable")
		{
			PlayInGameBGM();
		}
		else if(CurrentScene == "Result")
		{
			BGMsource.clip = BGM[2];
			BGMsource.Play();
			
			BGMsourceLoop.clip = BGMLoop[2];
			BGMsourceLoop.PlayDelayed(BGMsource.clip.length);
		}
		
		// Etc scene
		// Do nothing
	}
}
/// <summary>
/// Holds the shared levels that SoundManager.Update applies to its sources every frame.
/// </summary>
[System.Serializable]
public class SoundVolume
{
	public float BGM = 0.7f;
	public float SE = 0.9f;
    public float Princess = 1.0f;
	public bool Mute = false;
	/// <summary>
	/// Restores the default levels; fades use it to bring the volume back after a transition.
	/// </summary>
	public void Init()
	{
		BGM = 0.7f;
		SE = 0.9f;
       
		Princess = 1.0f;
		
		Mute = false;	
	}
}
