/*
 * Spawns ObjectAmount random cloud sprites under the "Clouds" object. While a game runs and is not
 * paused, it drifts every "Cloud"-tagged object left and wraps each back to x = 15 with a new
 * sprite once it passes x = -10. On stage 45, HideClouds moves clouds fast and blanks their
 * sprites as they wrap. HideFlg then halts all movement until Initialize rescatters them.
 */
using UnityEngine;

public class Clouds : MonoBehaviour {

	public GameObject CloudObj;
	public Sprite[] CloudSprite;

	public int ObjectAmount = 2;
	int HideCount;
	bool HideFlg;

	Stage Stage;
	void Start() 
	{
		HideFlg = false;
		HideCount = 0;
		for(int i = 0; i < ObjectAmount; i++)
		{
			Vector3 CreatePos = 
				new Vector3(Random.Range(-9f, 9f), Random.Range(3f, 6f));
			GameObject Obj = 
				Instantiate(CloudObj, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

			Obj.GetComponent<SpriteRenderer>().sprite 
				= CloudSprite[Random.Range(0,CloudSprite.Length)];

			Obj.transform.parent = GameObject.Find("Clouds").transform;

			Obj.transform.localPosition = CreatePos;
		}

		Stage = GameObject.Find ("Stage").GetComponent<Stage>();
	}



	void Update() 
	{
		if( Stage.isGameStarted () && !GameController.Pause && !HideFlg)
		{
			GameObject[] objCloud = GameObject.FindGameObjectsWithTag("Cloud");

			if(Stage.GetStageNum() == 45)
			{
				HideClouds();
			}

			foreach(GameObject obj in objCloud)
			{ 
				// The step is per frame and not scaled by deltaTime, so drift speed follows the
				// frame rate.
				obj.transform.localPosition += new Vector3(-0.001f, 0f);
				if( obj.transform.localPosition.x < -10f )
				{
					obj.transform.localPosition = 
						new Vector3(15f, Random.Range(3f, 6f));
					
					obj.GetComponent<SpriteRenderer>().sprite 
						= CloudSprite[Random.Range(0,CloudSprite.Length)];
				}
			}
		}
	}

	public void HideClouds()
	{
		if(HideFlg)
		{
			return ;
		}
		GameObject[] objCloud = GameObject.FindGameObjectsWithTag("Cloud");
		
		foreach(GameObject obj in objCloud)
		{ 
			// Hiding moves clouds 0.3 per frame, three hundred times the normal drift, so they
			// leave the screen within a few dozen frames.
			obj.transform.localPosition += new Vector3(-0.3f, 0f);
			if( obj.transform.localPosition.x < -10f )
			{
				obj.transform.localPosition = 
					new Vector3(15f, Random.Range(3f, 6f));
				
				obj.GetComponent<SpriteRenderer>().sprite = null;
				HideCount++;
			}

			// HideCount counts wraps rather than distinct clouds, and a blanked cloud can wrap
			// again; with ObjectAmount 2, any two wraps set HideFlg.
			if(HideCount == ObjectAmount)
			{
				HideFlg = true;
			}
		}
	}

	public void Initialize()
	{
		HideFlg = false;
		HideCount = 0;
		GameObject[] objCloud = GameObject.FindGameObjectsWithTag("Cloud");
	
		foreach(GameObject obj in objCloud)
		{ 
			Vector3 ResetPos = 
				new Vector3(Random.Range(-9f, 9f), Random.Range(3f, 6f));

			obj.GetComponent<SpriteRenderer>().sprite 
				= CloudSprite[Random.Range(0,CloudSprite.Length)];
			obj.transform.localPosition = ResetPos;

		}
	}
}
