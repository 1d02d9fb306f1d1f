// Shared set-up: a fresh engine and game (the statics a new process would have), PlayerPrefs in a temp folder,
// the player's scenes registered; Run drives the player's commands.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly Player.Commands Player = new Player.Commands();
	protected readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	ApiServer.Server server;
	string apiUrl;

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
		CustomSaveData.save_field = new CustomSaveData.SaveField();
		SaveData.SystemSaveData = new SaveData.SystemData();
		Save.playTutorial = GameController.Pause = ActionHelper.onPause = ActionHelper.allowKick = Timer.AgainFlag = FromTitle.fromTitle = false;
		Loop.flag = StageController.isTitle = Native.NetworkConnected = true;
		Native.Calls.Clear();
		Native.GooglePlusConnected = false;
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

	protected static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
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
		apiUrl = Property.ApiUrl;
		Property.ApiUrl = "http://127.0.0.1:" + port + "/";
	}

	public void Dispose()
	{
		if (server != null)
		{
			server.Stop();
			Property.ApiUrl = apiUrl;
		}
		EngineHost.Reset();
		try { Directory.Delete(Dir, true); } catch (IOException) { }
	}
}
