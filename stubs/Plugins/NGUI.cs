// Stand-in for NGUI (the UI plug-in): the widgets, button message, input, grid, draggable panel, scroll
// bar, scale tween and NGUITools that the game's screens use.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	Texture m_Texture;
	public Material material;

	public Texture mainTexture
	{
		get { return material != null ? material.mainTexture : m_Texture; }
		set { if (material != null) material.mainTexture = value; else m_Texture = value; }
	}
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;   // centre x, centre y, width, height
}

// On its trigger, sends functionName with its own object to target (or to its own object).
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;

	public string text
	{
		get { return label != null ? label.text : ""; }
		set { if (label != null) label.text = value; }
	}
}

// Lays the children out in a column, cellHeight apart, skipping inactive ones.
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;
	public bool hideInactive = true;

	public void Reposition()
	{
		int row = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(0, -cellHeight * row++, t.localPosition.z);
		}
		UIDraggablePanel drag = FindInParents<UIDraggablePanel>(transform);
		if (drag != null) drag.UpdateScrollbars(true);
	}

	internal static T FindInParents<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
}

public class UIScrollBar : MonoBehaviour
{
	float m_Value;
	public float scrollValue { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
}

// A clipped panel whose contents (a UIGrid) are dragged; the scroll bars show how far.
public class UIDraggablePanel : MonoBehaviour
{
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public void UpdateScrollbars(bool recalculateBounds)
	{
		UIGrid grid = GetComponentInChildren<UIGrid>();
		if (verticalScrollBar == null || grid == null || panel == null) return;
		int rows = 0;
		for (int i = 0; i < grid.transform.childCount; i++)
			if (grid.transform.GetChild(i).gameObject.activeSelf) rows++;
		float content = rows * grid.cellHeight, view = panel.clipRange.w;
		float above = (grid.transform.localPosition.y + grid.cellHeight / 2) - (panel.clipRange.y + view / 2);
		verticalScrollBar.scrollValue = content > view ? above / (content - view) : 0;
		if (horizontalScrollBar != null) horizontalScrollBar.scrollValue = 0;
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start()
	{
		if (draggablePanel == null) draggablePanel = UIGrid.FindInParents<UIDraggablePanel>(transform);
	}
}

// Scales between from and to over duration (like NGUI's tweens, on unscaled time); Play(true) runs forward from the start.
public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public float duration = 1f;
	float m_Factor, m_Direction = 1;

	public void Play(bool forward)
	{
		m_Direction = forward ? 1 : -1;
		m_Factor = forward ? 0 : 1;
		enabled = true;
	}

	void Update()
	{
		m_Factor += m_Direction * (duration > 0 ? Time.unscaledDeltaTime / duration : 1);
		if (m_Factor > 1 || m_Factor < 0)
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			enabled = false;
		}
		transform.localScale = Vector3.Lerp(from, to, m_Factor);
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		if (go == null) return;
		for (int i = 0; i < go.transform.childCount; i++) go.transform.GetChild(i).gameObject.SetActive(state);
	}

	// A copy of prefab under parent, at its origin with unit scale and the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// Both ends included.
	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}
}
