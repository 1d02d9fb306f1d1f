/*
 * Each frame writes color to the font's top and bottom colors, and writes outLineColor only if the
 * label uses an outline; the target defaults to the font on this object.
 */
using UnityEngine;

public class EX2D_AnimateFontColor : MonoBehaviour {
	
	public exSpriteFont targetLabel;
	public Color color;
	public Color outLineColor;
	
	// Use this for initialization
	void Start () {
		if(targetLabel == null)
		{
			targetLabel = gameObject.GetComponent<exSpriteFont>();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(targetLabel == null)
		{
			return;
		}
		
		targetLabel.topColor = color;
		targetLabel.botColor = color;
		if(targetLabel.useOutline)
			targetLabel.outlineColor = outLineColor;
	}
}
