using UnityEngine;

public class Appear : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

     

	}
}
