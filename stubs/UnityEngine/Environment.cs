// Stand-in for the Unity engine: the environment (Time, Input, Screen, Application, PlayerPrefs, Debug, Resources, WWW).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float unscaledDeltaTime { get { return frameCount > 0 ? EngineHost.FrameStep : 0f; } }
		public static int frameCount { get; internal set; }
		public static float timeScale { get { return scale; } set { scale = Mathf.Max(0f, value); } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	// Input set by the player (EngineHost.MouseDown/MouseUp/KeyDown) and applied at the start of the next frame.
	public static class Input
	{
		internal static readonly List<KeyValuePair<int, Vector3>> queue = new List<KeyValuePair<int, Vector3>>();
		static bool held, down, up;
		static Vector3 mouse;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
		static readonly List<KeyCode> release = new List<KeyCode>();

		internal static void BeginFrame()
		{
			foreach (KeyCode k in release) { keysUp.Add(k); keysHeld.Remove(k); }
			release.Clear();
			bool mouseEdge = false;
			while (queue.Count > 0)
			{
				KeyValuePair<int, Vector3> e = queue[0];
				if (e.Key < 1000)
				{
					if (mouseEdge) break;
					mouseEdge = true;
					mouse = e.Value;
					if (e.Key == 1) { down = held = true; } else { up = true; held = false; }
				}
				else { KeyCode k = (KeyCode)(e.Key - 1000); keysDown.Add(k); keysHeld.Add(k); release.Add(k); }
				queue.RemoveAt(0);
			}
		}
		internal static void EndFrame() { down = up = false; keysDown.Clear(); keysUp.Clear(); }
		internal static void Clear() { queue.Clear(); release.Clear(); keysHeld.Clear(); held = false; EndFrame(); mouse = Vector3.zero; }

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only the left button (0) is tracked; buttons 1 and 2 always read false here, unlike
		/// Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		/// <summary>
		/// There are never touches here, and GetTouch gives an empty Touch for any index; Unity
		/// reports the device's touches and throws for an index out of range.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { return new Touch(); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 480 by 800 screen; Unity reports the display's actual size.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
		French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish,
		Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		internal static string level = "";
		public static string loadedLevelName { get { return level; } }
		public static void LoadLevel(string name) { EngineHost.LoadScene(name); }
		public static void LoadLevel(int index) { string n = EngineHost.SceneName(index); if (n != null) EngineHost.LoadScene(n); else Debug.LogError("Level " + index + " couldn't be loaded"); }
		/// <summary>
		/// The URL is only printed and recorded for the host; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); EngineHost.OpenedUrls.Add(url); }
		public static string persistentDataPath { get { Directory.CreateDirectory(EngineHost.PersistentDataPath); return EngineHost.PersistentDataPath; } }
		/// <summary>
		/// Gives the persistent data folder; Unity's dataPath is the game's own data folder.
		/// </summary>
		public static string dataPath { get { return persistentDataPath; } }
		public static SystemLanguage systemLanguage { get { return EngineHost.Language; } }
	}

	// Kept in a plain text file (type, key, value per line) under EngineHost.PersistentDataPath; written on Save and on each Set.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> d;
		static string from;
		static string FilePath { get { return Path.Combine(EngineHost.PersistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, object> D { get { if (d == null || from != FilePath) Reload(); return d; } }
		internal static void Reload()
		{
			d = new Dictionary<string, object>();
			from = FilePath;
			if (!File.Exists(from)) return;
			foreach (string line in File.ReadAllLines(from))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				// The type field is ignored and every value comes back as a string; Unity's
				// PlayerPrefs also keeps ints and floats.
				d[Unescape(p[1])] = Unescape(p[2]);
			}
		}
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in D)
			{
				sb.Append("s\t").Append(Escape(kv.Key)).Append('\t').Append(Escape((string)kv.Value)).Append('\n');
			}
			Directory.CreateDirectory(EngineHost.PersistentDataPath);
			File.WriteAllText(FilePath, sb.ToString());
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
		static T Get<T>(string key, T def) { object v; return D.TryGetValue(key, out v) && v is T ? (T)v : def; }
		/// <summary>
		/// Each Set writes the file at once; Unity keeps changes in memory until Save or quitting.
		/// </summary>
		static void Set(string key, object value) { D[key] = value; Save(); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { return D.ContainsKey(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + (message ?? "Null")); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + (message ?? "Null")); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing and returns nothing; Unity's version frees unused assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	// A real HTTP GET started at construction; a coroutine yielding it resumes once isDone. A frame waits (up to 5 s)
	// for answers to requests of earlier frames, so runs do not depend on the network's speed.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly string u;
		readonly Task task;
		internal readonly int frame = Time.frameCount;
		byte[] data;
		string err;
		public WWW(string url) { u = url; task = Fetch(); }
		internal void Wait(TimeSpan limit) { if (limit > TimeSpan.Zero) task.Wait(limit); }
		async Task Fetch()
		{
			try
			{
				HttpResponseMessage r = await client.GetAsync(u).ConfigureAwait(false);
				byte[] b = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				data = b;
			}
			catch (Exception e) { err = e.Message; }
		}
		public string url { get { return u; } }
		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		public Texture2D texture { get { Texture2D t = new Texture2D(8, 8); t.LoadImage(bytes); return t; } }
		/// <summary>
		/// Does nothing, so the request runs on; Unity's Dispose aborts the download.
		/// </summary>
		public void Dispose() { }
	}
}
