// Stand-in for the Unity engine: rendering and media kept as data (renderers, sprites, materials, cameras, animation, audio, particles).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		[NonSerialized] internal int w, h;
		public int width { get { return w; } set { w = value; } }
		public int height { get { return h; } set { h = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
		// Reads the size from a PNG's IHDR; anything else gives Unity's 8x8 "missing" picture.
		public bool LoadImage(byte[] data)
		{
			bool png = data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[12] == (byte)'I' && data[15] == (byte)'R';
			w = png ? (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19] : 8;
			h = png ? (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23] : 8;
			return png;
		}
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// A new shader carrying the given name is always returned, even for a name that matches no
		/// shader, unlike Unity, which returns null when no shader of that name is found.
		/// </summary>
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader; color = source.color; mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; name = source.name;
		}
		/// <summary>
		/// propertyName is ignored and the main texture offset is always set, unlike Unity, which
		/// sets the offset of the named texture property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
	}

	public sealed class Sprite : Object
	{
		[NonSerialized] Texture2D tex;
		[NonSerialized] Rect r;
		[NonSerialized] Vector2 piv;
		[NonSerialized] float ppu;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			Sprite s = new Sprite();
			s.tex = texture; s.r = rect; s.piv = pivot; s.ppu = pixelsPerUnit;
			return s;
		}
		public Texture2D texture { get { return tex; } }
		public Rect rect { get { return r; } }
		public Vector2 pivot { get { return new Vector2(piv.x * r.width, piv.y * r.height); } }
		public float pixelsPerUnit { get { return ppu; } }
		public Bounds bounds { get { return new Bounds(new Vector3((0.5f - piv.x) * r.width / ppu, (0.5f - piv.y) * r.height / ppu, 0f), new Vector3(r.width / ppu, r.height / ppu, 0.2f)); } }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material sharedMaterial;
		[NonSerialized] bool instanced;
		public int sortingOrder;
		public Material material
		{
			get
			{
				if (!instanced && sharedMaterial != null) { Material m = new Material(sharedMaterial); m.name = sharedMaterial.name + " (Instance)"; sharedMaterial = m; }
				instanced = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = true; }
		}
		/// <summary>
		/// A Renderer without its own override, MeshRenderer included, reports an empty box at the
		/// transform's position in this stub, unlike Unity, which gives the world-space box around
		/// the rendered geometry.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return new Bounds(transform.position, Vector3.zero);
				Bounds s = sprite.bounds, b = new Bounds(transform.TransformPoint(s.center), Vector3.zero);
				for (int i = 0; i < 4; i++) b.Encapsulate(transform.TransformPoint(s.center + Vector3.Scale(s.extents, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, 0f))));
				return b;
			}
		}
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public sealed class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in EngineHost.Live(true))
					if (g.tag == "MainCamera") foreach (Camera c in g.GetComponents<Camera>()) if (c.enabled) return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Camera space: x right, y up, z forward (distance from the camera).
		Vector3 ToCamera(Vector3 screen)
		{
			float nx = screen.x / Screen.width * 2f - 1f, ny = screen.y / Screen.height * 2f - 1f;
			if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, screen.z);
			float ty = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * ty * aspect * screen.z, ny * ty * screen.z, screen.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * ToCamera(position); }
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			if (orthographic) return new Ray(near, transform.forward);
			return new Ray(near, near - transform.position);
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationEvent
	{
		public float time, floatParameter;
		public string functionName, stringParameter;
		public int intParameter;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions;
	}

	public sealed class AnimationClip : Object
	{
		public float length, frameRate = 60f;
		public WrapMode wrapMode;
		public bool legacy = true;
		[NonSerialized] readonly List<AnimationEvent> evs = new List<AnimationEvent>();
		public AnimationEvent[] events { get { return evs.ToArray(); } set { evs.Clear(); evs.AddRange(value); } }
		public void AddEvent(AnimationEvent evt) { evs.Add(evt); evs.Sort((a, b) => a.time.CompareTo(b.time)); }
	}

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f, weight = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		internal bool fresh;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return clip.length > 0f ? time / clip.length : 1f; } set { time = value * clip.length; } }
	}

	public sealed class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		[NonSerialized] readonly List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			AnimationState s = new AnimationState();
			s.name = newName; s.clip = clip;
			states.Add(s);
		}
		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool Play()
		{
			AnimationState s = clip != null ? states.Find(x => x.clip == clip) : states.Count > 0 ? states[0] : null;
			if (s == null && clip != null) { AddClip(clip, clip.name); s = this[clip.name]; }
			return s != null && Play(s.name);
		}
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states) if (o != s) { o.enabled = false; o.time = 0f; }
			if (!s.enabled) { s.enabled = true; s.time = 0f; s.fresh = true; }
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }

		internal override void OnAwake() { if (playAutomatically && clip != null && enabled) Play(); }
		internal override void AfterCopy(Component source)
		{
			foreach (AnimationState s in ((Animation)source).states) { AddClip(s.clip, s.name); this[s.name].speed = s.speed; this[s.name].wrapMode = s.wrapMode; }
		}

		// Advances playing states; events whose time passes are sent as messages to this object.
		internal override void Tick()
		{
			if (!enabled) return;
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled || s.clip == null) continue;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
				float len = s.clip.length, from = s.time;
				bool incl = s.fresh;
				s.fresh = false;
				s.time += Time.deltaTime * s.speed;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong)
				{
					if (len <= 0f) { s.time = 0f; Fire(s, from, 0f, incl); continue; }
					while (s.time >= len && s.enabled) { Fire(s, from, len, incl); from = 0f; incl = true; s.time -= len; }
					Fire(s, from, s.time, incl);
				}
				else if (s.time >= len)
				{
					if (mode == WrapMode.ClampForever) s.time = len; else { s.enabled = false; s.time = 0f; }
					Fire(s, from, len, incl);
				}
				else Fire(s, from, s.time, incl);
			}
		}
		void Fire(AnimationState s, float from, float to, bool inclusive)
		{
			foreach (AnimationEvent e in s.clip.events)
			{
				if (!(e.time > from || (inclusive && e.time == from)) || e.time > to || destroyed) continue;
				AnimationEvent ev = e;
				EngineHost.Send(gameObject, e.functionName, null, true, e.messageOptions, t =>
					t == typeof(string) ? ev.stringParameter : t == typeof(float) ? ev.floatParameter : t == typeof(int) ? ev.intParameter
					: t == typeof(AnimationEvent) ? ev : typeof(Object).IsAssignableFrom(t) ? (object)ev.objectReferenceParameter : null);
			}
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		object Get(string name, object def) { object v; return values.TryGetValue(name, out v) ? v : def; }
		public void SetBool(string name, bool value) { values[name] = value; }
		public bool GetBool(string name) { return (bool)Get(name, false); }
	}

	public sealed class AudioClip : Object
	{
		[NonSerialized] int n, ch, freq;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name; c.n = lengthSamples; c.ch = channels; c.freq = frequency;
			return c;
		}
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) { return Create(name, lengthSamples, channels, frequency, stream); }
		public float length { get { return freq > 0 ? (float)n / freq : 0f; } }
	}

	// Plays for the clip's length in real (unscaled) time, as audio does when Time.timeScale is 0.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		public float volume = 1f, pitch = 1f;
		[NonSerialized] bool playing;
		[NonSerialized] float t, delay;
		[NonSerialized] readonly List<float> shots = new List<float>();
		public bool isPlaying { get { return playing || shots.Count > 0; } }
		public float time { get { return t; } set { t = value; } }
		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay)
		{
			if (clip == null) return;
			playing = true; t = 0f; this.delay = delay;
		}
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip != null) shots.Add(clip.length); }
		public void Stop() { playing = false; t = 0f; shots.Clear(); }
		internal override void OnAwake() { if (playOnAwake && enabled) Play(); }
		internal override void Tick()
		{
			float dt = EngineHost.FrameStep;
			for (int i = shots.Count - 1; i >= 0; i--) if ((shots[i] -= dt) <= 0f) shots.RemoveAt(i);
			if (!playing || !enabled) return;
			if (delay > 0f) { delay -= dt; if (delay < 0f) { t = -delay; delay = 0f; } return; }
			t += dt * Mathf.Abs(pitch);
			float len = clip != null ? clip.length : 0f;
			if (t >= len) { if (loop && len > 0f) t %= len; else { playing = false; t = 0f; } }
		}
	}

	public sealed class ParticleSystem : Component
	{
		public bool loop = true, playOnAwake = true;
		public float duration = 5f;
		[NonSerialized] bool playing;
		[NonSerialized] float t;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// withChildren is ignored in this stub, so child particle systems are not started or
		/// stopped along with this one, unlike Unity when the argument is true.
		/// </summary>
		public void Play(bool withChildren = true) { playing = true; t = 0f; }
		public void Stop(bool withChildren = true) { playing = false; }
		internal override void OnAwake() { if (playOnAwake) Play(); }
		internal override void Tick() { if (playing && !loop && (t += Time.deltaTime) >= duration) playing = false; }
	}

	public sealed class ParticleEmitter : Behaviour
	{
		public bool emit = true;
	}
}
