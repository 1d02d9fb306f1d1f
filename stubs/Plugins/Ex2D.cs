// Stand-in for ex2D (the 2D sprite plug-in): the sprite and font colours and the atlas type.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class exSpriteFont : MonoBehaviour
{
	public Color topColor = Color.white;
	public Color botColor = Color.white;
	public bool useOutline = false;
	public Color outlineColor = Color.black;
}

public class exAtlas : ScriptableObject
{
}
