// Shared set-up: a fresh engine and game (the statics a new process would have), PlayerPrefs in a temp folder,
// the player's scenes registered; Run drives the player's commands.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly Player.Commands Player = new Player.Commands();
	protected readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	protected static readonly string StartupApiUrl; // as the settings set it, before any test
	protected const string DeadApi = "http://127.0.0.1:9/"; // nothing answers: no test reaches an address the code names
	ApiServer.Server server;

	static GameTest() { StartupApiUrl = Property.ApiUrl; }

	protected GameTest()
	{
		Directory.CreateDirectory(Dir);
		EngineHost.PersistentDataPath = Dir;
		Restart();
	}

	// What quitting and starting the player again does: engine and game statics fresh, PlayerPrefs read from the folder.
	protected void Restart()
	{
		EngineHost.Reset();
		EngineHost.Language = SystemLanguage.Japanese;
		if (server == null) Property.ApiUrl = DeadApi;
		CustomSaveData.save_field = new CustomSaveData.SaveField();
		SaveData.SystemSaveData = new SaveData.SystemData();
		Save.playTutorial = GameController.Pause = ActionHelper.onPause = ActionHelper.allowKick = Timer.AgainFlag = FromTitle.fromTitle = false;
		Loop.CanSpawnPanel = StageController.isTitle = Native.NetworkConnected = true;
		Native.Calls.Clear();
		Native.GooglePlusConnected = false;
		Native.InstalledPackages = new System.Collections.Generic.List<string> { "jp.naver.line.android", "com.whatsapp" };
		UIItemSlot.heldItem = null;
		global::Player.Scenes.Register();
	}

	protected string Run(params string[] lines)
	{
		string output = "";
		foreach (string line in lines) output += Player.Run(line) + "\n";
		return output;
	}

	// The title after start; with tutorialDone the save data says the tutorial was played.
	protected void Title(bool tutorialDone = true)
	{
		if (tutorialDone)
		{
			CustomSaveData.save_field.tutorialFlag = true;
			CustomSaveData.Save();
		}
		EngineHost.LoadScene("Stage1");
		Run("frames 5");
	}

	// A game in PLAY at stage 1.
	protected void Play(bool tutorialDone = true)
	{
		Title(tutorialDone);
		Run("click UI Root/Menu/StartButton", "wait 3");
	}

	// Frames until done (at most that many game seconds, and a few real ones for HTTP answers).
	protected static bool Until(Func<bool> done, float seconds = 20f)
	{
		Stopwatch real = Stopwatch.StartNew();
		for (int i = 0; !done(); i++)
		{
			if (i >= seconds * 60)
			{
				if (real.ElapsedMilliseconds > 3000) return false;
				System.Threading.Thread.Sleep(5);
			}
			EngineHost.Frame();
		}
		return true;
	}

	// In play: once the try waits, taps n times, then lets the judgement run until the next try waits (or the game is over).
	protected void Round(int taps)
	{
		Steward steward = Get<Steward>("Steward");
		Timer timer = Get<Timer>("Timer");
		Assert.True(Until(() => steward.Status() == "Wait" && timer.Status() == "Wait" && Get<Stage>("Stage").isGameStarted()));
		for (int i = 0; i < taps; i++) Run("tap");
		Assert.True(Until(() => steward.Status() != "Wait"));
		Assert.True(Until(() => GameState != GameController.STATE.PLAY || steward.Status() == "Wait" && timer.Status() == "Wait"));
	}

	// Where an object shows on the screen (the main camera is orthographic and unrotated).
	protected static Vector3 ScreenOf(string name)
	{
		Camera cam = Camera.main;
		Vector3 d = GameObject.Find(name).transform.position - cam.transform.position;
		return new Vector3((d.x / (cam.orthographicSize * cam.aspect) + 1f) * Screen.width / 2f, (d.y / cam.orthographicSize + 1f) * Screen.height / 2f, 0f);
	}

	protected void TapAt(string name)
	{
		Vector3 p = ScreenOf(name);
		Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", p.x, p.y));
	}

	protected string Api(string path)
	{
		using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
			return client.GetStringAsync(Property.ApiUrl + path).Result;
	}

	protected static bool Playing(string clip)
	{
		return GameObject.Find("SoundManager").GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip != null && s.clip.name == clip);
	}

	protected static bool Open(string path)
	{
		GameObject g = global::Player.Commands.Resolve(path);
		return g != null && g.activeInHierarchy;
	}

	protected static string Text(string path)
	{
		return global::Player.Commands.Resolve(path).GetComponent<UILabel>().text;
	}

	protected static T Get<T>(string name) where T : Component
	{
		return global::Player.Commands.Resolve(name).GetComponent<T>(); // inactive ones too
	}

	protected static GameController.STATE GameState { get { return GameController.I.GetCurrentStateNo(); } }
	protected static int StageNum { get { return Get<Stage>("Stage").GetStageNum(); } }
	protected static int Towers { get { return GameObject.FindGameObjectsWithTag("Steward").Length; } }
	protected static string SpriteName(string name)
	{
		Sprite s = Get<SpriteRenderer>(name).sprite;
		return s == null ? null : s.name;
	}

	// The API server stand-in on a free port, with the game pointed at it.
	protected void StartServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new ApiServer.Server();
		server.Start(port);
		Property.ApiUrl = "http://127.0.0.1:" + port + "/";
	}

	public void Dispose()
	{
		if (server != null) server.Stop();
		EngineHost.Reset();
		try { Directory.Delete(Dir, true); } catch (IOException) { }
	}
}
