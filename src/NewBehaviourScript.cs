/*
 * Scrolls this renderer's shared main texture vertically, wrapping the offset within 0 to 1 at
 * speed cycles per second.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

    public float speed = 0.1f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    float offset = Mathf.Repeat(Time.time*speed,1f);
        Vector2 newOffset = new Vector2(0,offset);

        // The shared material is changed, so every renderer using it scrolls too.
        renderer.sharedMaterial.SetTextureOffset("_MainTex", newOffset);

    }
}
