// Stand-in for iTween (the tween plug-in): ScaleTo, MoveTo and ValueTo run on a component added to the
// target, over time with Time.deltaTime and iTween's default ease (easeOutExpo), then send oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Scale, Move, Value }

	Kind m_Kind;
	Hashtable m_Args;
	bool m_Local;
	Vector3 m_From, m_To;
	Color m_ColorFrom, m_ColorTo;
	float m_Time = 1, m_Delay, m_Elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Scale);
		t.m_From = target.transform.localScale;
		t.m_To = Target(args, "scale", t.m_From);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Move);
		t.m_From = t.m_Local ? target.transform.localPosition : target.transform.position;
		t.m_To = Target(args, "position", t.m_From);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Value);
		// Only Color values work here; iTween's ValueTo also tweens floats and vectors, which
		// would fail this cast.
		t.m_ColorFrom = (Color)args["from"];
		t.m_ColorTo = (Color)args["to"];
	}

	static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		// A new scale or move tween replaces a running one of the same kind on the object.
		if (kind != Kind.Value)
			foreach (iTween old in target.GetComponents<iTween>())
				if (old.m_Kind == kind) { old.enabled = false; Destroy(old); }
		iTween t = target.AddComponent<iTween>();
		t.m_Kind = kind;
		t.m_Args = args;
		t.m_Local = args["islocal"] is bool && (bool)args["islocal"];
		if (args["time"] != null) t.m_Time = Convert.ToSingle(args["time"]);
		if (args["delay"] != null) t.m_Delay = Convert.ToSingle(args["delay"]);
		return t;
	}

	static Vector3 Target(Hashtable args, string key, Vector3 current)
	{
		Vector3 v = args[key] is Vector3 ? (Vector3)args[key] : current;
		if (args["x"] != null) v.x = Convert.ToSingle(args["x"]);
		if (args["y"] != null) v.y = Convert.ToSingle(args["y"]);
		if (args["z"] != null) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed < m_Delay) return;
		float p = m_Time > 0 ? Mathf.Clamp01((m_Elapsed - m_Delay) / m_Time) : 1;
		// The ease is always easeOutExpo here; an easetype argument is ignored, unlike iTween,
		// which applies it.
		float e = p < 1 ? 1 - Mathf.Pow(2, -10 * p) : 1;
		switch (m_Kind)
		{
			case Kind.Scale: transform.localScale = Vector3.Lerp(m_From, m_To, e); break;
			case Kind.Move:
				if (m_Local) transform.localPosition = Vector3.Lerp(m_From, m_To, e);
				else transform.position = Vector3.Lerp(m_From, m_To, e);
				break;
			case Kind.Value:
				// A method-name string for onupdate is ignored here; iTween sends it as a message.
				Delegate update = m_Args["onupdate"] as Delegate;
				if (update != null) update.DynamicInvoke(Color.Lerp(m_ColorFrom, m_ColorTo, e));
				break;
		}
		if (p < 1) return;
		enabled = false;
		Destroy(this);
		string complete = m_Args["oncomplete"] as string;
		if (!string.IsNullOrEmpty(complete))
		{
			GameObject target = m_Args["oncompletetarget"] as GameObject;
			if (target == null) target = gameObject;
			target.SendMessage(complete, m_Args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
