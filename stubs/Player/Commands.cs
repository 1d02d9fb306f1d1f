// Stand-in for the Unity player's input and inspector: runs one typed command (frames, taps, keys, NGUI
// clicks, typing, device settings, web-view events, scene loads) and answers with what it did; `show`
// and `find` read the game's objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Splits one command line into a verb and the rest, drives EngineHost frames and input, and
	/// returns a text report. A malformed number or enum name returns the help text, and any other
	/// exception returns its message. Objects are found through Resolve, which tries root objects
	/// before children and active ones before inactive. Show gathers the game, UI, save, sound and
	/// device state into a multi-line summary.
	/// </summary>
	public class Commands
	{
		public const string Help = "frames N | wait SECONDS | tap [X Y] | key NAME | click PATH | type PATH TEXT | network on|off"
			+ " | language NAME | apps [PACKAGE ...] | webview-event TEXT | load SCENE | show | find NAME | quit";
		public bool Quit;
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public string Run(string line)
		{
			string[] w = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = w.Length > 1 ? w[1].Trim() : "";
			try
			{
				switch (w.Length > 0 ? w[0].ToLowerInvariant() : "")
				{
				case "frames": return Frames(int.Parse(arg, Inv));
				case "wait": return Frames((int)Math.Ceiling(float.Parse(arg, Inv) / EngineHost.FrameStep - 0.001f));
				case "tap": return Tap(arg);
				case "key":
					KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
					EngineHost.KeyDown(key);
					EngineHost.Frame();
					EngineHost.Frame();
					return "pressed and released key " + key;
				case "click": return Click(arg);
				case "type": return Type(arg);
				case "network":
					Native.NetworkConnected = arg.ToLowerInvariant() == "on";
					return "network " + (Native.NetworkConnected ? "on" : "off");
				case "language":
					EngineHost.Language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), arg, true);
					return "device language " + EngineHost.Language;
				case "apps":
					Native.InstalledPackages = arg.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
					return "installed apps: " + (Native.InstalledPackages.Count > 0 ? string.Join(", ", Native.InstalledPackages) : "none");
				case "webview-event":
					WebViewObject view = WebViewObject.Last;
					if (view == null) return "no web view is open";
					view.Deliver(arg);
					EngineHost.Frame();
					return "delivered \"" + arg + "\" to the web view at " + view.Url;
				case "load":
					EngineHost.LoadScene(arg);
					EngineHost.Frame();
					return "loaded scene " + Application.loadedLevelName + " and ran its first frame";
				case "show": return Show();
				case "find": return Find(arg);
				case "quit": Quit = true; return "bye";
				default: return "unknown command; commands: " + Help;
				}
			}
			catch (FormatException) { return "bad argument; commands: " + Help; }
			catch (ArgumentException) { return "bad argument; commands: " + Help; }
			catch (Exception e) { return "error: " + e.Message; }
		}

		static string Frames(int n)
		{
			for (int i = 0; i < n; i++) EngineHost.Frame();
			return "ran " + n + " frame(s), time " + F(Time.time) + " s";
		}

		static string Tap(string arg)
		{
			Vector3 p = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			if (arg.Length > 0)
			{
				string[] xy = arg.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				p = new Vector3(float.Parse(xy[0], Inv), float.Parse(xy[1], Inv), 0f);
			}
			EngineHost.MouseDown(p);
			EngineHost.Frame();
			EngineHost.MouseUp(p);
			EngineHost.Frame();
			return "tapped at (" + F(p.x) + ", " + F(p.y) + ")";
		}

		static string Click(string path)
		{
			GameObject g = Resolve(path);
			if (g == null) return "no object at " + path;
			if (!g.activeInHierarchy) return Path(g) + " is inactive: not clickable";
			UIButtonMessage b = g.GetComponent<UIButtonMessage>();
			// OnClick goes straight to the object with no raycast, so unlike a real NGUI touch, a
			// button without a collider or covered by another widget still gets the click. An
			// inactive object is the only case refused.
			g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			EngineHost.Frame();
			return "clicked " + Path(g) + (b != null && b.functionName != null
				? " (" + b.functionName + " to " + (b.target != null ? b.target.name : g.name) + ")" : "");
		}

		static string Type(string arg)
		{
			// the path may hold spaces: the text is what follows the longest prefix naming an object
			string[] w = arg.Split(' ');
			for (int i = w.Length - 1; i >= 1; i--)
			{
				GameObject g = Resolve(string.Join(" ", w, 0, i));
				UIInput input = g != null ? g.GetComponent<UIInput>() : null;
				if (input == null) continue;
				if (!g.activeInHierarchy) return Path(g) + " is inactive";
				input.text = string.Join(" ", w, i, w.Length - i);
				return "typed \"" + input.text + "\" into " + Path(g);
			}
			return "no UIInput at the start of: " + arg;
		}

		// "A/B/C": the object C under B under the root A (an active one first); A may also be any object's name.
		public static GameObject Resolve(string path)
		{
			path = path.Trim().Trim('/');
			if (path.Length == 0) return null;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash), rest = slash < 0 ? null : path.Substring(slash + 1);
			List<GameObject> all = EngineHost.SceneObjects();
			IEnumerable<GameObject> heads = all.Where(g => g.name == first)
				.OrderBy(g => g.transform.parent == null ? 0 : 1).ThenBy(g => g.activeInHierarchy ? 0 : 1);
			foreach (GameObject h in heads)
			{
				if (rest == null) return h;
				Transform t = h.transform.Find(rest);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		static string Path(GameObject g)
		{
			string p = g.name;
			for (Transform t = g.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}

		static string Find(string name)
		{
			GameObject one = Resolve(name);
			List<GameObject> found = EngineHost.SceneObjects().Where(g => g.name == name).ToList();
			if (found.Count == 0 && one != null) found.Add(one);
			if (found.Count == 0) return "no object named " + name;
			StringBuilder sb = new StringBuilder();
			foreach (GameObject g in found.Take(5))
			{
				SpriteRenderer r = g.GetComponent<SpriteRenderer>();
				sb.Append(Path(g)).Append(": ").Append(g.activeInHierarchy ? "active" : g.activeSelf ? "inactive (parent hidden)" : "inactive")
					.Append(", position ").Append(V(g.transform.position))
					.Append(", sprite ").Append(r == null ? "-" : r.sprite == null ? "none" : r.sprite.name + (r.enabled ? "" : " (hidden)"))
					.Append(g.tag != "Untagged" ? ", tag " + g.tag : "").Append(g.layer != 0 ? ", layer " + g.layer : "")
					.Append(", scale ").Append(V(g.transform.localScale)).Append(Details(g)).Append('\n');
			}
			if (found.Count > 5) sb.Append("(" + (found.Count - 5) + " more)\n");
			return sb.ToString().TrimEnd();
		}

		// the components, with the values the jobs look at
		static string Details(GameObject g)
		{
			List<string> parts = new List<string>();
			foreach (Component c in g.GetComponents<Component>())
			{
				if (c is Transform) continue;
				string d = c.GetType().Name;
				if (c is exSprite) d += " color " + C(((exSprite)c).color);
				else if (c is exSpriteFont) d += " top " + C(((exSpriteFont)c).topColor) + " bottom " + C(((exSpriteFont)c).botColor) + " outline " + C(((exSpriteFont)c).outlineColor);
				else if (c is UILabel) d += " \"" + ((UILabel)c).text + "\"";
				else if (c is Renderer && ((Renderer)c).sharedMaterial != null) d += " material " + C(((Renderer)c).sharedMaterial.color) + " offset " + V(((Renderer)c).sharedMaterial.mainTextureOffset);
				else if (c is Animation) d += ((Animation)c).isPlaying ? " playing" : "";
				else if (c is AudioSource && ((AudioSource)c).isPlaying) d += " " + ((AudioSource)c).clip.name;
				else if (c is Behaviour && !((Behaviour)c).enabled) d += " (disabled)";
				parts.Add(d);
			}
			return parts.Count > 0 ? ", components: " + string.Join(", ", parts) : "";
		}

		static string C(Color c) { return "rgba(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")"; }

		static T Get<T>(string name) where T : Component
		{
			foreach (GameObject g in EngineHost.SceneObjects()) if (g.name == name && g.GetComponent<T>() != null) return g.GetComponent<T>();
			return null;
		}

		static string SpriteOf(string name)
		{
			GameObject g = Resolve(name);
			SpriteRenderer r = g != null ? g.GetComponent<SpriteRenderer>() : null;
			return r == null || r.sprite == null ? "none" : r.sprite.name;
		}

		static string Show()
		{
			StringBuilder sb = new StringBuilder();
			GameController gc = GameController.I;
			sb.Append("scene ").Append(Application.loadedLevelName).Append(", time ").Append(F(Time.time)).Append(" s, timeScale ").Append(F(Time.timeScale)).Append('\n');
			sb.Append("app state ").Append(App.UI ? App.State.CurrentStateNo.ToString() : "-")
				.Append(", game state ").Append(gc ? gc.GetCurrentStateNo().ToString() : "-")
				.Append(", game ").Append(gc && gc.StageRoot && gc.StageRoot.activeSelf ? "shown" : "hidden")
				.Append(", paused ").Append(GameController.Pause ? "yes" : "no").Append('\n');
			Stage stage = Get<Stage>("Stage");
			if (stage != null && !stage.gameObject.activeInHierarchy)
				sb.Append("game world hidden (stage ").Append(stage.GetStageNum()).Append(")\n");
			else if (stage != null)
			{
				Param param = Get<Param>("Param");
				int num = stage.GetStageNum();
				sb.Append("stage ").Append(num).Append(" (").Append(stage.Status() ?? "-").Append(stage.isGameStarted() ? ", running" : ", stopped").Append(")");
				sb.Append(", clear number ").Append(Try(() => param.GetClearNum().ToString()));
				sb.Append(", score ").Append(num - 1).Append(" (digits ").Append(SpriteOf("GameLeftScoreNum")).Append(' ').Append(SpriteOf("GameRightScoreNum")).Append(")\n");
				Life life = Get<Life>("Life");
				Timer timer = Get<Timer>("Timer");
				GameObject gauge = Resolve("TimerGauge");
				sb.Append("lives ").Append(life.GetCurrent()).Append(" (").Append(life.Status() ?? "-").Append("), timer ").Append(F(timer.GetTimeLeft()))
					.Append(" s (").Append(timer.Status() ?? "-").Append(", digits ").Append(SpriteOf("LeftNum")).Append(' ').Append(SpriteOf("RightNum"))
					.Append(", gauge ").Append(gauge != null ? F(gauge.transform.localScale.y) : "-").Append(")\n");
				Steward steward = Get<Steward>("Steward");
				GameObject[] tower = GameObject.FindGameObjectsWithTag("Steward");
				sb.Append("stewards: ").Append(steward.Status() ?? "-").Append(", ").Append(tower.Length).Append(" in the tower")
					.Append(tower.Length > 0 ? " [" + string.Join(", ", tower.Select(s => s.name + ":" + SpriteOf(s))) + "]" : "")
					.Append(", landing ").Append(GameObject.FindGameObjectsWithTag("Landing").Length)
					.Append(", flown away ").Append(GameObject.FindGameObjectsWithTag("FlyAway").Length)
					.Append(", falling ").Append(Count("FallDown")).Append('\n');
				Princess princess = Get<Princess>("Princess");
				Animator anim = princess.GetComponent<Animator>();
				sb.Append("princess ").Append(princess.Status() ?? "-").Append(" at ").Append(V(princess.transform.position))
					.Append(anim.GetBool("isWalking") ? ", walking" : "").Append(anim.GetBool("KickAction") ? ", kicking" : "").Append('\n');
				MainCamera cam = Get<MainCamera>("MainCamera");
				sb.Append("camera ").Append(cam.Status() ?? "-").Append(" at ").Append(V(cam.transform.position))
					.Append(", background panel x ").Append(Try(() => F(Resolve(Resolve("CurrentBgSprite") != null ? "CurrentBgSprite" : "BackgroundSprite").transform.position.x)))
					.Append(", clouds ").Append(GameObject.FindGameObjectsWithTag("Cloud").Count(g => SpriteOf(g) != "none")).Append(" shown\n");
				sb.Append("reward popup: ").Append(Sprites("Reward", "Again")).Append('\n');
				sb.Append("tutorial ").Append(Save.playTutorial ? "on" : "off").Append(": ").Append(Sprites("Tutorial", null)).Append('\n');
			}
			List<string> screens = new List<string>();
			if (App.UI) foreach (UIController c in App.UI.GetComponentsInChildren<UIController>()) screens.Add(c.gameObject.name);
			sb.Append("open screens: ").Append(screens.Count > 0 ? string.Join(", ", screens) : "none")
				.Append(App.UI ? ", fade " + F(App.UI.FadeAlpha) : "").Append('\n');
			CustomSaveData.SaveField sf = CustomSaveData.save_field;
			SaveData.SystemData sd = SaveData.SystemSaveData;
			sb.Append("save: plays ").Append(sf.playGameCount).Append(", tutorial done ").Append(sf.tutorialFlag ? "yes" : "no")
				.Append(", review asked ").Append(sf.reviewFlag ? "yes" : "no").Append(", best ").Append(sd.CurrentRankingPoint)
				.Append(", name \"").Append(sd.UserName).Append("\", BGM ").Append(sd.BGEnabled ? "on" : "off").Append(", SE ").Append(sd.SEEnabled ? "on" : "off").Append('\n');
			sb.Append("sound: ").Append(Sound()).Append('\n');
			WebViewObject view = WebViewObject.Last;
			sb.Append("web view: ").Append(view != null ? view.Url + (view.Visible ? " (visible)" : " (hidden)") : "none").Append('\n');
			sb.Append("urls opened: ").Append(Last(EngineHost.OpenedUrls, 3)).Append('\n');
			sb.Append("device calls: ").Append(Last(Native.Calls, 5)).Append('\n');
			sb.Append("settings: release ").Append(Property.release).Append(", save version ").Append(Property.SaveVersion())
				.Append(", API ").Append(Property.ApiUrl).Append(", network ").Append(Native.NetworkConnected ? "on" : "off");
			return sb.ToString();
		}

		static int Count(string name)
		{
			GameObject g = Resolve(name);
			return g == null ? 0 : g.transform.childCount;
		}

		static string Sprites(string root, string extra)
		{
			GameObject g = Resolve(root);
			if (g == null) return "-";
			List<string> shown = new List<string>();
			foreach (SpriteRenderer r in g.GetComponentsInChildren<SpriteRenderer>(true))
				if (r.sprite != null) shown.Add(r.gameObject.name + "=" + r.sprite.name);
			Animation a = g.GetComponent<Animation>();
			if (a != null && a.isPlaying) shown.Add("(animating)");
			GameObject e = extra != null ? Resolve(extra) : null;
			if (e != null && e.GetComponent<Animation>() != null && e.GetComponent<Animation>().isPlaying) shown.Add("(" + extra + " animating)");
			return shown.Count > 0 ? string.Join(", ", shown) : "empty";
		}

		static string SpriteOf(GameObject g)
		{
			SpriteRenderer r = g.GetComponent<SpriteRenderer>();
			return r == null || r.sprite == null ? "none" : r.sprite.name;
		}

		static string Sound()
		{
			List<string> playing = new List<string>();
			foreach (GameObject g in GameObject.FindGameObjectsWithTag("SoundManager"))
				foreach (AudioSource s in g.GetComponents<AudioSource>())
					if (s.isPlaying && s.clip != null) playing.Add(s.clip.name + (s.mute ? " (muted)" : "") + (s.loop ? " (loop)" : ""));
			return playing.Count > 0 ? string.Join(", ", playing) : "silent";
		}

		static string Last(List<string> items, int n)
		{
			return items.Count == 0 ? "none" : string.Join(" | ", items.Skip(Math.Max(0, items.Count - n)));
		}

		static string Try(Func<string> f)
		{
			try { return f(); } catch (Exception) { return "-"; }
		}

		static string F(float v) { return v.ToString("0.##", Inv); }
		static string V(Vector3 v) { return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")"; }
	}
}
