/*
 * Each frame copies color onto the target ex2D sprite, which defaults to the sprite on this
 * object; if none is found, Update does nothing.
 */
using UnityEngine;

public class EX2D_AnimateSpriteColor : MonoBehaviour {
	
	public exSprite target;
	public Color color;

	// Use this for initialization
	void Start () 
	{
        if(target == null)
		{
			target = gameObject.GetComponent<exSprite>();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(target == null)
		{
			return;
		}
		target.color = color;
	}

}
