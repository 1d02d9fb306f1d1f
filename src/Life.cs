/*
 * Holds the player's life count, reset to MaxLife by Initialize, and a status string that
 * LifeController polls. isAlive moves "Wait" to "GameOver" at zero or below, and GameOver forwards
 * to the Stage.
 */
using UnityEngine;

public class Life : MonoBehaviour {

	public int MaxLife;
	public string CurrentStatus;

	private int CurrentLife;

	// Use this for initialization
	void Start () {
		Initialize();
	}
	
	public string Status()
	{
		return CurrentStatus;
	}

	public void isAlive()
	{
		if(CurrentLife <= 0)
		{
			CurrentStatus = "GameOver";
		}
	}

	public void GameOver()
	{
		Stage StageScript = GameObject.Find ("Stage").GetComponent<Stage>();
		StageScript.GameOver();
	}

	public int GetCurrent()
	{
		return CurrentLife;
	}

	public void Decrement()
	{
		 CurrentLife--;

		 // Passes the index of the life just lost: going from 3 to 2 plays effect 3 with the
		 // explode animation (type 0).
		 GameObject.Find("Lifes").GetComponent<LifeImage>().StartParticle(CurrentLife+1, 0);
	}

	public void Increment()
	{
		if(CurrentLife < 4)
		{
			CurrentLife++;
			GameObject.Find("Lifes").GetComponent<LifeImage>().StartParticle(CurrentLife, 1);
		}
	}

	public void Initialize()
	{
		CurrentStatus = "Wait";
		CurrentLife = MaxLife;
	}
}
