// Stand-in for the Unity engine: the player's side of the engine (scenes, frame loop, lifecycle, messages, copies, destroys).
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float FrameStep = 1f / 60f;
		public static string PersistentDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GameStandIn");
		public static SystemLanguage Language = SystemLanguage.Japanese;
		public static List<string> OpenedUrls = new List<string>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static bool building, inFrame;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static string pendingScene;
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly HashSet<long> overlaps = new HashSet<long>();

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}
		internal static string SceneName(int index) { return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null; }
		internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			if (inFrame) { pendingScene = name; return; }
			foreach (GameObject g in objects.ToArray()) if (!g.asset && !g.destroyed && !g.transform.root.gameObject.keep && g.transform.parent == null) DestroyNow(g);
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
			Application.level = name;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (Component c in components.ToArray()) if (!c.awoken && !c.destroyed && !c.go.asset && c.go.activeInHierarchy) AwakeComponent(c);
		}

		public static void Prefab(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) t.gameObject.asset = true;
		}

		public static List<GameObject> SceneObjects()
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject g in objects) if (!g.destroyed && !g.asset) r.Add(g);
			return r;
		}
		internal static IEnumerable<GameObject> Live(bool activeOnly)
		{
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && !g.asset && (!activeOnly || g.activeInHierarchy)) yield return g;
		}

		public static void MouseDown(Vector3 screenPos) { Input.queue.Add(new KeyValuePair<int, Vector3>(1, screenPos)); }
		public static void MouseUp(Vector3 screenPos) { Input.queue.Add(new KeyValuePair<int, Vector3>(2, screenPos)); }
		public static void KeyDown(KeyCode key) { Input.queue.Add(new KeyValuePair<int, Vector3>(1000 + (int)key, Vector3.zero)); }

		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
			objects.Clear(); components.Clear(); scenes.Clear(); sceneOrder.Clear(); doomed.Clear(); routines.Clear(); overlaps.Clear();
			pendingScene = null; building = inFrame = false;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f; Time.frameCount = 0; Time.timeScale = 1f;
			Input.Clear();
			Application.level = "";
			OpenedUrls.Clear();
			PlayerPrefs.Reload();
		}

		public static void Frame()
		{
			inFrame = true;
			try
			{
				// Every frame lasts exactly FrameStep of game time, scaled by timeScale; Unity
				// measures the real time between frames instead.
				Time.deltaTime = FrameStep * Time.timeScale;
				Time.time += Time.deltaTime;
				// Real time also advances by the fixed step, not by the wall clock as in Unity, so
				// a frame that waits on the network adds no extra time.
				Time.realtimeSinceStartup += FrameStep;
				Time.frameCount++;
				Input.BeginFrame();
				Component[] all = components.ToArray();
				foreach (Component c in all)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start"); }
				}
				// Unity also sends FixedUpdate, in its own time steps, and OnGUI; this loop sends
				// neither, only Start, Update, coroutine steps and LateUpdate.
				foreach (Component c in all) { MonoBehaviour mb = c as MonoBehaviour; if (mb != null && mb.started && Runs(mb)) Call(mb, "Update"); }
				DateTime limit = DateTime.UtcNow.AddSeconds(5);
				foreach (Coroutine r in routines)
					if (r.wait is WWW && ((WWW)r.wait).frame < Time.frameCount) ((WWW)r.wait).Wait(limit - DateTime.UtcNow);
				foreach (Coroutine r in routines.ToArray())
				{
					if (r.done || r.owner.destroyed || !r.owner.go.activeInHierarchy) r.done = true;
					else if (r.frame < Time.frameCount) Step(r);
				}
				routines.RemoveAll(r => r.done);
				foreach (Component c in all) { MonoBehaviour mb = c as MonoBehaviour; if (mb != null && mb.started && Runs(mb)) Call(mb, "LateUpdate"); }
				foreach (Component c in components.ToArray()) if (!c.destroyed && c.awoken && c.go.activeInHierarchy && !c.go.asset) c.Tick();
				// Trigger checks run once per frame after LateUpdate; Unity runs 2D physics and
				// its trigger messages in the fixed step, before Update.
				Physics2D.StepTriggers(overlaps);
				EndOfFrame();
			}
			finally { inFrame = false; Input.EndFrame(); }
			if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
		}
		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && !mb.go.asset && mb.go.activeInHierarchy; }

		static void EndOfFrame()
		{
			for (int i = 0; i < doomed.Count; i++)
				if (doomed[i].Value <= Time.time) { Object o = doomed[i].Key; doomed.RemoveAt(i--); DestroyNow(o); }
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		// ---- lifecycle ----
		internal static void AwakeComponent(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			c.OnAwake();
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			Call(mb, "Awake");
			if (!mb.destroyed && mb.enabled && mb.go.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject g, bool was)
		{
			if (g.asset || g.activeInHierarchy == was) return;
			foreach (Transform t in g.GetComponentsInChildren<Transform>(true))
			{
				GameObject o = t.gameObject;
				if (!was)
				{
					if (!o.activeInHierarchy || building) continue;
					foreach (Component c in o.comps.ToArray())
						if (!c.awoken) AwakeComponent(c);
						else if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Call((MonoBehaviour)c, "OnEnable");
				}
				else if (o.activeSelf)
				{
					foreach (Component c in o.comps.ToArray())
						if (c.awoken && c is MonoBehaviour && ((MonoBehaviour)c).enabled) Call((MonoBehaviour)c, "OnDisable");
					foreach (Coroutine r in routines) if (r.owner.go == o) r.done = true;
				}
			}
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object o, float t)
		{
			if (o == null) return;
			if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform k in g.transform.kids.ToArray()) DestroyNow(k.gameObject);
				foreach (Component c in g.comps.ToArray()) DestroyNow(c);
				g.transform.Detach();
				g.transform.destroyed = true;
				g.destroyed = true;
				return;
			}
			Component comp = o as Component;
			if (comp is Transform) return;
			if (comp is MonoBehaviour && comp.awoken)
			{
				MonoBehaviour mb = (MonoBehaviour)comp;
				if (mb.enabled && mb.go.activeInHierarchy) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			if (comp != null) comp.go.comps.Remove(comp);
			o.destroyed = true;
		}

		// ---- messages ----
		sealed class Info { public readonly Dictionary<string, List<MethodInfo>> byName = new Dictionary<string, List<MethodInfo>>(); public readonly Dictionary<string, MethodInfo> zero = new Dictionary<string, MethodInfo>(); }
		static readonly Dictionary<Type, Info> infos = new Dictionary<Type, Info>();

		static Info InfoOf(Type type)
		{
			Info info;
			if (!infos.TryGetValue(type, out info))
			{
				info = new Info();
				for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
						List<MethodInfo> l;
						if (!info.byName.TryGetValue(m.Name, out l)) info.byName[m.Name] = l = new List<MethodInfo>();
						l.Add(m);
						if (m.GetParameters().Length == 0 && !info.zero.ContainsKey(m.Name)) info.zero[m.Name] = m;
					}
				infos[type] = info;
			}
			return info;
		}
		static List<MethodInfo> Methods(Type type, string name)
		{
			List<MethodInfo> r;
			return InfoOf(type).byName.TryGetValue(name, out r) ? r : null;
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m;
			if (InfoOf(mb.GetType()).zero.TryGetValue(name, out m)) Invoke(mb, m, null);
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				IEnumerator e = m.Invoke(mb, args) as IEnumerator;
				if (e != null) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
			catch (ArgumentException ex) { Debug.LogException(ex); }
		}

		// pick: for AnimationEvents, gives the argument for a parameter type.
		internal static void Send(GameObject g, string name, object value, bool hasValue, SendMessageOptions options, Func<Type, object> pick)
		{
			bool received = false;
			if (g != null && g.activeInHierarchy)
				foreach (Component c in g.comps.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					List<MethodInfo> ms = Methods(mb.GetType(), name);
					if (ms == null) continue;
					MethodInfo zero = null, one = null;
					object arg = null;
					foreach (MethodInfo m in ms)
					{
						ParameterInfo[] ps = m.GetParameters();
						if (ps.Length == 0) { if (zero == null) zero = m; continue; }
						if (one != null) continue;
						Type pt = ps[0].ParameterType;
						object v = pick != null ? pick(pt) : value;
						if (v == null ? (!pt.IsValueType || hasValue == false) : pt.IsInstanceOfType(v)) { one = m; arg = v == null && pt.IsValueType ? Activator.CreateInstance(pt) : v; }
					}
					if (hasValue && one != null) Invoke(mb, one, new object[] { arg });
					else if (zero != null) Invoke(mb, zero, null);
					else if (one != null) Invoke(mb, one, new object[] { arg });
					else { Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + " with the given argument"); continue; }
					received = true;
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
		{
			Coroutine r = new Coroutine();
			r.owner = owner;
			r.frame = Time.frameCount;
			if (e == null || !owner.go.activeInHierarchy)
			{
				if (e != null) Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				r.done = true;
				return r;
			}
			r.stack.Push(e);
			Step(r);
			if (!r.done) routines.Add(r);
			return r;
		}
		static void Step(Coroutine r)
		{
			while (true)
			{
				if (r.wait is WWW && !((WWW)r.wait).isDone) return;
				if (r.wait is Coroutine && !((Coroutine)r.wait).done) return;
				r.wait = null;
				IEnumerator e = r.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); r.done = true; return; }
				if (r.done) return;
				if (!more)
				{
					r.stack.Pop();
					if (r.stack.Count == 0) { r.done = true; return; }
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				// Any other yielded value, a WaitForSeconds included, resumes on the next frame
				// here; Unity waits out the seconds or the end of frame it asks for.
				r.wait = y;
				return;
			}
		}

		// ---- Instantiate ----
		internal static Object CloneTree(Object original, bool place, Vector3 pos, Quaternion rot)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> made = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyObject(src, null, map, made);
			foreach (KeyValuePair<Component, Component> kv in made)
			{
				// Every instance field that is not NonSerialized or readonly is copied, private
				// ones too; Unity copies only public fields and those marked SerializeField, so a
				// plain private field would keep its initial value in Unity's clone.
				for (Type t = kv.Value.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && Copyable(f.FieldType, 0)) f.SetValue(kv.Value, CopyValue(f.GetValue(kv.Key), map));
				kv.Value.AfterCopy(kv.Key);
			}
			root.name = src.name + "(Clone)";
			root.transform.lp = place ? pos : src.transform.position;
			root.transform.lr = place ? rot : src.transform.rotation;
			if (!building && root.activeInHierarchy)
				foreach (KeyValuePair<Component, Component> kv in made) if (!kv.Value.destroyed && kv.Value.go.activeInHierarchy) AwakeComponent(kv.Value);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> made)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag; g.layer = src.layer; g.isStatic = src.isStatic; g.activeSelfFlag = src.activeSelfFlag;
			map[src] = g; map[src.transform] = g.transform;
			Transform t = g.transform;
			if (parent != null) t.SetParent(parent, false);
			t.lp = src.transform.lp; t.lr = src.transform.lr; t.ls = src.transform.ls;
			foreach (Component c in src.comps)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.comps.Add(n);
				components.Add(n);
				map[c] = n;
				made.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform k in src.transform.kids) if (!k.destroyed) CopyObject(k.gameObject, t, map, made);
			return g;
		}

		// What Unity would serialize: values, engine objects, arrays and lists of those, [Serializable] classes.
		static bool Copyable(Type type, int depth)
		{
			if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
			if (depth > 7) return false;
			if (type.IsArray) return type.GetArrayRank() == 1 && Copyable(type.GetElementType(), depth + 1);
			if (type.IsGenericType) return type.GetGenericTypeDefinition() == typeof(List<>) && Copyable(type.GetGenericArguments()[0], depth + 1);
			return type.IsClass && !type.IsAbstract && (type.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(type)
				&& type.Namespace != "System" && type.GetConstructor(Type.EmptyTypes) != null;
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			object m;
			// A null field of a Serializable class type stays null here; Unity's serializer gives
			// the clone a new instance of that class instead.
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Type type = v.GetType();
			if (type.IsArray)
			{
				Array a = (Array)v, b = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList)
			{
				IList b = (IList)Activator.CreateInstance(type);
				foreach (object o in (IList)v) b.Add(CopyValue(o, map));
				return b;
			}
			object n = Activator.CreateInstance(type);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && Copyable(f.FieldType, 1)) f.SetValue(n, CopyValue(f.GetValue(v), map));
			return n;
		}
	}
}
