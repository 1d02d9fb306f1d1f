using UnityEngine;

public class LifeImager : MonoBehaviour {
	public GameObject LifeImage;
	
	// Use this for initialization
	void Start () {
		DisplayAllLife();
	}
	
	// Update is called once per frame
	void Update () {
		Life objLife = GameObject.Find("Life").GetComponent<Life>();
		int curLife = objLife.GetCurrent();
	}
	
	public void DisplayAllLife(){
		Vector3 createPos = new Vector3(0.4f, 6.1f);
	}
	
	void ChengeLife(){
		
	}
	
	public void DeleteLife(int num){
	}
}
