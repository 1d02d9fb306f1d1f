// Stand-in for the game-world part of the Unity scene "Stage1" as the inspector holds it: game controller,
// sound manager, stage root (camera, stages, stewards, princess, background, clouds, timer, life), the
// in-game UI root under the camera (HUD, reward popup, tutorial, EX2D game UI with the pause button) and
// the prefabs; no art: blank placeholder sprites and silent clips carry the names the scripts check.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Stage1World
	{
		public const int StewardLayer = 8, GUILayer = 10;
		static Dictionary<string, Sprite> sprites;

		public static void Build()
		{
			sprites = new Dictionary<string, Sprite>();
			SoundManager sound = Obj("SoundManager", null).AddComponent<SoundManager>();
			sound.tag = "SoundManager";
			Sounds(sound);
			GameController game = Obj("GameController", null).AddComponent<GameController>();
			Obj("SaveParam", null).AddComponent<FromTitle>();
			OldStageMenu();
			Obj("TitleSteward", null, 0f, -3f).AddComponent<StewardMotion>().gameObject.AddComponent<SpriteRenderer>().sprite = S("steward_coming", 1f, 1.081f);

			GameObject stageRoot = Obj("StageRoot", null);
			Vector3 gap = Gap1();
			GameObject cam = Obj("MainCamera", stageRoot, gap.x, gap.y + 4f, -10f);
			cam.tag = "MainCamera";
			Camera camera = cam.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 6f;
			cam.AddComponent<MainCamera>();
			cam.AddComponent<ActionHelper>().GUILayerMask = 1 << GUILayer;
			cam.AddComponent<MainCameraController>();
			GameObject ui = Obj("UIRoot", cam);
			GameObject pos = Obj("PositionCamera", stageRoot, gap.x, gap.y + 4f, -10f);
			pos.AddComponent<Camera>().orthographic = true;
			pos.GetComponent<Camera>().orthographicSize = 6f;
			pos.AddComponent<PositionCamera>();
			game.MainCamera = camera;
			game.UIRoot = ui;
			game.StageRoot = stageRoot;

			GameObject stage = Obj("Stage", stageRoot);
			Stage st = stage.AddComponent<Stage>();
			st.StewardLayer = 1 << StewardLayer;
			st.StageSprite = new Sprite[] { S("stage_block_1", 2f * A, 6f, 1f), S("stage_block_2", 2f * A, 6f, 1f), S("stage_block_3", 2f * A, 6f, 1f) };
			stage.AddComponent<StageController>();
			stage.AddComponent<ButtonActionInStage>();
			Obj("Save", stageRoot).AddComponent<Save>();
			Param param = Obj("Param", stageRoot).AddComponent<Param>();
			param.clearNum = (int[])ClearNum.Clone();
			param.TimeLimit = (int[])TimeLimit.Clone();
			param.StageChangeTiming = new int[] { 15, 30, 45, 60 };
			param.gameObject.AddComponent<ParameterController>();
			StageConstructer sc = Obj("StageConstructer", stageRoot).AddComponent<StageConstructer>();
			StagePrefabs(sc);

			StewardWorld(stageRoot);
			PrincessWorld(stageRoot);
			GameObject timer = Obj("Timer", stageRoot);
			Timer t = timer.AddComponent<Timer>();
			t.InitialTimeLimit = TimeLimit[0];
			t.Numbers = Sprites("timer_", 10, 0.4f, 0.6f);
			t.BigNumbers = Sprites("timer_big_", 10, 0.6f, 0.9f);
			t.SmallNumbers = Sprites("timer_small_", 10, 0.3f, 0.45f);
			timer.AddComponent<TimerController>();
			GameObject life = Obj("Life", stageRoot);
			life.AddComponent<Life>().MaxLife = 4;
			life.AddComponent<LifeController>();
			Background(stageRoot, cam.transform.position);
			Hud(ui);
			GameUIObjects(ui);
		}

		// Old flow's stage buttons (ButtonAction by message) and the object StopTime moves.
		static void OldStageMenu()
		{
			GameObject menu = Obj("StageMenu", null);
			menu.AddComponent<ButtonAction>();
			menu.AddComponent<CameraFade>();
			foreach (string f in new string[] { "Retry", "Title", "StopTime", "StartTime" })
			{
				UIButtonMessage b = Obj(f + "Button", menu).AddComponent<UIButtonMessage>();
				b.target = menu;
				b.functionName = f;
			}
			Spr(Obj("Stop", menu, 0f, -14.5f), "stop_panel", 4f, 4f);
		}

		internal static void Sounds(SoundManager s)
		{
			s.BGM = Clips(2f, "bgm_title", "bgm_ingame", "bgm_result");
			s.BGMLoop = Clips(20f, "bgm_title_loop", "bgm_ingame_loop", "bgm_result_loop", "bgm_result_loop_1", "bgm_result_loop_2");
			s.InGameBGM = Clips(20f, "bgm_ingame_0", "bgm_ingame_1", "bgm_ingame_2", "bgm_ingame_3");
			s.SE = Clips(0.5f, "se_0", "se_magic_success", "se_magic_fault", "se_magic_over", "se_girl_walking", "se_king");
			s.SEComing = new AudioClip[15];
			for (int i = 0; i < 15; i++) s.SEComing[i] = Clip("se_coming_" + i, 0.3f);
			s.SEKick = Clip("se_kick", 0.3f);
			s.VoiceSuccess = Clips(1f, "voice_success_0", "voice_success_1");
			s.VoiceFault = Clips(1f, "voice_fault_0", "voice_fault_1");
			s.VoiceRestart = Clips(1f, "voice_restart");
			s.VoiceStageChange = Clips(1f, "voice_stage_change");
			s.VoiceResult = Clips(1f, "voice_result_0", "voice_result_1", "voice_result_2");
		}

		static void PrincessWorld(GameObject root)
		{
			GameObject p = Obj("Princess", root, A - 1.4f, T + 1.3f);
			Spr(p, "princess_stand", 1f, 2.6f).sortingOrder = 1000;
			Princess princess = p.AddComponent<Princess>();
			princess.Stand = S("princess_stand", 1f, 2.6f);
			princess.Kick = S("princess_kick", 1f, 2.6f);
			princess.Voice = S("princess_voice", 1f, 1f);
			p.AddComponent<Animator>();
			BoxCollider2D box = p.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(1f, 2.6f);
			p.AddComponent<PrincessController>();
			p.AddComponent<CharacteController>();
			p.AddComponent<Appear>();
			Obj("kick_balloon", p, 0.8f, 1.6f).AddComponent<SpriteRenderer>();
		}

		// Display (moves with the camera: far background panel, scrolling sky, clouds) and the parallax objects.
		static void Background(GameObject root, Vector3 cam)
		{
			GameObject display = Obj("Display", root, cam.x, cam.y, 0f);
			GameObject bg = Panel("BackgroundSprite", 0);
			bg.transform.SetParent(display.transform, false);
			bg.transform.localPosition = new Vector3(0f, 0f, 5f);
			MeshRenderer sky = Obj("Sky", display, 0f, 0f, 6f).AddComponent<MeshRenderer>();
			sky.sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
			sky.sharedMaterial.name = "sky";
			sky.gameObject.AddComponent<NewBehaviourScript>();
			GameObject cloudPrefab = Obj("Cloud", null);
			cloudPrefab.tag = "Cloud";
			cloudPrefab.AddComponent<SpriteRenderer>();
			cloudPrefab.AddComponent<Remover>();
			EngineHost.Prefab(cloudPrefab);
			Clouds clouds = Obj("Clouds", display, 0f, 0f, 1f).AddComponent<Clouds>();
			clouds.CloudObj = cloudPrefab;
			clouds.CloudSprite = Sprites("cloud_", 3, 2f, 1f);

			GameObject back = Obj("BackgroundObject", root, cam.x - 4f, 0f, 2f);
			Loop loop = back.AddComponent<Loop>();
			loop.BgObjects = Sprites("bg_object_", 5, 8f, 6f);
			loop.BgImages = Sprites("bg_image_", 2, 40f, 12f);
			loop.BgSpritePrefabs = new GameObject[3];
			for (int i = 0; i < 3; i++) { loop.BgSpritePrefabs[i] = Panel("BgSprite_" + i, i); EngineHost.Prefab(loop.BgSpritePrefabs[i]); }
			Obj("ChildObj1", back, 0f, -2f).AddComponent<SpriteRenderer>().sprite = loop.BgObjects[0];
			Obj("ChildObj2", back, 8f, -2f).AddComponent<SpriteRenderer>().sprite = loop.BgObjects[0];
		}

		// A background panel: Switcher over four 10-unit parts laid side by side around its centre.
		static GameObject Panel(string name, int kind)
		{
			GameObject panel = Obj(name, null);
			panel.AddComponent<Switcher>();
			for (int i = 1; i <= 4; i++) Spr(Obj("background_" + i, panel, -25f + 10f * i), "background_" + kind + "_" + i, 10f, 12f);
			return panel;
		}

		// In-game UI under the camera: timer, lives, score, reward popup, tutorial, the old flow's restart button.
		static void Hud(GameObject ui)
		{
			GameObject timer = Obj("TimerObjects", ui, 0f, 5f, 10f);
			Obj("LeftNum", timer, -0.3f).AddComponent<SpriteRenderer>();
			Obj("RightNum", timer, 0.3f).AddComponent<SpriteRenderer>();
			Spr(Obj("GaugeFrame", timer, -3f, -4f), "gauge_frame", 0.3f, 2f);
			SpriteRenderer content = Spr(Obj("ContentGauge", timer, -3f, -4f, -0.1f), "gauge_content", 0.25f, 2f);
			content.sharedMaterial = new Material(Shader.Find("Sprites/Default"));
			content.sharedMaterial.name = "gauge";
			content.sharedMaterial.color = Color.green;
			GameObject gauge = Obj("TimerGauge", timer, -3f, -4f, -0.2f);
			Spr(gauge, "gauge", 0.25f, 2f);
			gauge.AddComponent<TimerGause>();

			GameObject lifes = Obj("Lifes", ui, -3f, 5.2f, 10f);
			LifeImage li = lifes.AddComponent<LifeImage>();
			li.LifeSprite = S("life", 0.4f, 0.4f);
			li.EmptyLifeImg = S("life_empty", 0.4f, 0.4f);
			lifes.AddComponent<LifeImager>().LifeImage = lifes;
			for (int i = 1; i <= 4; i++)
			{
				float x = 0.45f * (i - 1);
				Obj("life" + i, lifes, x).AddComponent<SpriteRenderer>().sprite = li.LifeSprite;
				Animation a = Obj("ExplodeEffect" + i, lifes, x).AddComponent<Animation>();
				a.AddClip(AnimClip("LifeExplodeEffect", 0.5f), "LifeExplodeEffect");
				a.AddClip(AnimClip("LifeCondenseEffect", 0.5f), "LifeCondenseEffect");
				ParticleSystem ps = Obj("LifeDisappear" + i, lifes, x).AddComponent<ParticleSystem>();
				ps.playOnAwake = false;
				ps.loop = false;
				ps.duration = 0.5f;
			}

			GameObject score = Obj("Score", ui, 0f, 0f, 10f);
			Result res = score.AddComponent<Result>();
			res.Numbers = Sprites("result_num_", 10, 0.5f, 0.7f);
			res.HiScoreNumbers = Sprites("hiscore_num_", 10, 0.4f, 0.5f);
			res.GameScoreNumbers = Sprites("game_num_", 10, 0.4f, 0.5f);
			res.Words = Sprites("result_words_", 6, 3f, 1f);
			res.Faces = Sprites("result_face_", 6, 2f, 2f);
			res.BalloonWords = Sprites("result_balloon_", 3, 3f, 1f);
			score.AddComponent<Score>();
			GameObject gameScore = Obj("GameScoreNum", ui, 2.2f, 5.2f, 10f);
			Obj("GameLeftLeftScoreNum", gameScore, -0.4f).AddComponent<SpriteRenderer>();
			Obj("GameLeftScoreNum", gameScore).AddComponent<SpriteRenderer>();
			Obj("GameRightScoreNum", gameScore, 0.4f).AddComponent<SpriteRenderer>();

			GameObject reward = Obj("Reward", ui, 0f, 1.5f, 9f);
			Reward r = reward.AddComponent<Reward>();
			Animation anim = reward.AddComponent<Animation>();
			anim.AddClip(AnimClip("RewardAnim", 1.5f, "TimeReseterFromAnim"), "RewardAnim");
			r.ButlerIcon = S("reward_butler_icon", 0.6f, 0.6f);
			r.ButlerMinus = S("reward_butler_minus", 0.3f, 0.3f);
			r.ButlerNum = Sprites("reward_butler_num_", 1, 0.3f, 0.4f);
			r.Figure = Sprites("reward_figure_", 4, 2f, 2f);
			r.PekeNumber = Sprites("reward_peke_num_", 3, 0.4f, 0.5f);
			r.TriNumber = Sprites("reward_tri_num_", 4, 0.4f, 0.5f);
			r.Words = new Sprite[] { S("reward_pittari", 3f, 1f), S("reward_words_too_few", 3f, 1f), S("reward_again", 2f, 0.8f), S("reward_words_too_many", 3f, 1f) };
			r.PekeWordsWithNum = S("reward_peke_words", 3f, 1f);
			r.TriWordsWithNum = S("reward_tri_words", 3f, 1f);
			foreach (string n in new string[] { "ButlerIcon", "ButlerMinus", "ButlerNum", "Figure", "PekeNumber", "PekeWordsWithNum",
				"TriNumber", "TriWordsWithNum", "Words", "Pittari", "AgainWord" })
				Obj(n, reward).AddComponent<SpriteRenderer>();
			Obj("Again", reward, 0f, -1f).AddComponent<Animation>().AddClip(AnimClip("AgainAnim", 1f), "AgainAnim");

			GameObject tut = Obj("Tutorial", ui, 0f, 2f, 9f);
			Tutorial tutorial = tut.AddComponent<Tutorial>();
			tutorial.Messages = Sprites("tutorial_message_", 2, 4f, 1.5f);
			tutorial.Balloon = S("tutorial_balloon", 4.5f, 2f);
			tutorial.Hint = S("tutorial_hint", 2f, 1f);
			tutorial.HintText = S("tutorial_hint_text", 2f, 0.6f);
			tutorial.Arrow = S("tutorial_arrow", 1f, 1f);
			tutorial.Empty = null;
			foreach (string n in new string[] { "Balloon", "Content", "Hint", "HintText", "Arrow", "Hint2", "Hint2Text" })
				Obj(n, tut).AddComponent<SpriteRenderer>();

			UIButtonMessage restart = Obj("RestartButton", ui, 0f, -4f, 10f).AddComponent<UIButtonMessage>();
			restart.functionName = "ClickRestart";
			restart.gameObject.AddComponent<ButtonClick>();
		}

		// EX2D game UI on the GUI layer: the pause button (hit by the camera's ray), a coloured label, the ad.
		static void GameUIObjects(GameObject ui)
		{
			GameObject g = Obj("GameUI", ui, 0f, 0f, 10f);
			g.layer = GUILayer;
			GameUI gu = g.AddComponent<GameUI>();
			gu.GUILayerMask = 1 << GUILayer;
			gu.ControllerEnabled = true;
			gu.BackKeyEnabled = true;
			gu.m_Atlas = ScriptableObject.CreateInstance<exAtlas>();
			gu.m_Ad = Obj("Ad", g, 0f, -5.5f);
			GameObject pause = Obj("PauseButton", g, 3f, 5.4f);
			pause.layer = GUILayer;
			pause.AddComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 0.5f);
			EX2D_Button b = pause.AddComponent<EX2D_Button>();
			b.CallBackClass = g;
			b.MethodToInvoke = "PressPause";
			b.ButtonScaleEnable = true;
			pause.AddComponent<exSprite>();
			pause.AddComponent<EX2D_AnimateSpriteColor>().color = new Color(1f, 0.9f, 0.3f, 1f);
			GameObject label = Obj("PauseLabel", g, 3f, 4.8f);
			label.AddComponent<exSpriteFont>().useOutline = true;
			EX2D_AnimateFontColor fc = label.AddComponent<EX2D_AnimateFontColor>();
			fc.color = new Color(1f, 1f, 1f, 1f);
			fc.outLineColor = new Color(0.2f, 0.1f, 0.4f, 1f);
		}

		// ---- helpers ----
		static GameObject Obj(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
		{
			GameObject g = new GameObject(name);
			if (parent != null) g.transform.SetParent(parent.transform, false);
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		static SpriteRenderer Spr(GameObject g, string sprite, float w, float h)
		{
			SpriteRenderer r = g.AddComponent<SpriteRenderer>();
			r.sprite = S(sprite, w, h);
			return r;
		}

		// A blank placeholder sprite w x h units (100 pixels a unit; pivot centred, or at the top middle with
		// pivotY 1) with the name code checks.
		static Sprite S(string name, float w = 1f, float h = 1f, float pivotY = 0.5f)
		{
			Sprite s;
			if (sprites.TryGetValue(name, out s)) return s;
			int pw = Mathf.RoundToInt(w * 100f), ph = Mathf.RoundToInt(h * 100f);
			s = Sprite.Create(new Texture2D(pw, ph), new Rect(0f, 0f, pw, ph), new Vector2(0.5f, pivotY), 100f);
			s.name = name;
			sprites[name] = s;
			return s;
		}

		static Sprite[] Sprites(string prefix, int n, float w, float h)
		{
			Sprite[] a = new Sprite[n];
			for (int i = 0; i < n; i++) a[i] = S(prefix + i, w, h);
			return a;
		}

		static AudioClip Clip(string name, float seconds)
		{
			return AudioClip.Create(name, Mathf.RoundToInt(seconds * 44100f), 1, 44100, false);
		}

		static AudioClip[] Clips(float seconds, params string[] names)
		{
			AudioClip[] a = new AudioClip[names.Length];
			for (int i = 0; i < names.Length; i++) a[i] = Clip(names[i], seconds);
			return a;
		}

		// A legacy clip of that length; an event at its end sends the given function, if any.
		static AnimationClip AnimClip(string name, float length, string endEvent = null)
		{
			AnimationClip c = new AnimationClip();
			c.name = name;
			c.length = length;
			if (endEvent != null)
			{
				AnimationEvent e = new AnimationEvent();
				e.time = length;
				e.functionName = endEvent;
				e.messageOptions = SendMessageOptions.DontRequireReceiver;
				c.AddEvent(e);
			}
			return c;
		}
	}
}
