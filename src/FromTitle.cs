using UnityEngine;

public class FromTitle : MonoBehaviour {

	public static bool fromTitle = false;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);

	}
}
