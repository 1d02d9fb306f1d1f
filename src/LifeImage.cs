/*
 * Draws the four life icons "life1" to "life4", marking icons above the current count with the
 * empty sprite each frame. It also plays gain or loss effects on request. LifeStatus records which
 * icons are shown empty, so one can be restored to the full sprite.
 */
using UnityEngine;

public class LifeImage : MonoBehaviour {

	public Sprite LifeSprite;
	public Sprite EmptyLifeImg;

	private int MaxLife;

	private bool[] LifeStatus;

	// Use this for initialization
	void Start () {
		MaxLife = 4;
		LifeStatus = new bool[MaxLife];
		for(int i = 0; i < MaxLife; i++)
		{
			LifeStatus[i] = false;
		}
	}

	// Update is called once per frame
	void Update () {
		Life objLife = GameObject.Find("Life").GetComponent<Life>();

		int curLife = objLife.GetCurrent();

		// Only the icon at the current count is refilled, which covers a single Increment; for
		// example, icon 3 shown empty returns to LifeSprite when the count reaches 3.
		if(curLife != 0 && LifeStatus[curLife-1])
		{
			string obname = "life" + curLife;
			GameObject LifeObj = GameObject.Find(obname);
			if(LifeObj)
			{
				LifeStatus[curLife-1] = false;
				LifeObj.GetComponent<SpriteRenderer>().sprite = LifeSprite;
			}
		}
		// Counts down from 4 to curLife + 1: with curLife 2, icons 4 and 3 become empty.
		for(int num = MaxLife; num > curLife; num--)
		{
			string obname = "life" + num;

			GameObject LifeObj = GameObject.Find(obname);
			if(LifeObj)
			{
				LifeStatus[num-1] = true;
				LifeObj.GetComponent<SpriteRenderer>().sprite = EmptyLifeImg;
			}
		}
	}

	public void Initialize()
	{
		for(int num = 1; num <= MaxLife; num++)
		{
			string obname = "life" + num;
			GameObject LifeObj = GameObject.Find(obname);
			LifeObj.GetComponent<SpriteRenderer>().sprite = LifeSprite;

			Vector3 vec = LifeObj.transform.position;
			vec.z = 0;
			LifeObj.transform.position = vec;
		}
	}

	public void StartParticle(int lifeIndex, int animationType)
	{
		if(animationType == 0)
		{
			// Type 0 plays the explode animation and type 1 the condense animation; both play the
			// same "LifeDisappear" particle system for that index.
			GameObject.Find("ExplodeEffect"+lifeIndex).animation.Play("LifeExplodeEffect");
			GameObject.Find("LifeDisappear"+lifeIndex).particleSystem.Play();
		}
		else if(animationType == 1)
		{
			GameObject.Find("ExplodeEffect"+lifeIndex).animation.Play("LifeCondenseEffect");
			GameObject.Find("LifeDisappear"+lifeIndex).particleSystem.Play();
		}
	}
}
