// Jobs J1 to J14 of JOBS.md: the game itself, driven as the player drives it.
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using STATE = GameController.STATE;

public class PlayJobTests : GameTest
{
	[Fact]
	public void J01_app_starts_at_the_title()
	{
		// The game stays inactive at the title, and the title music plays.
		Title();
		Assert.Equal(ApplicationManager.STATE.MENU, App.State.CurrentStateNo);
		Assert.True(Open("UI Root/Menu"));
		Assert.False(GameController.I.StageRoot.activeSelf);
		Assert.True(Playing("bgm_title"));
	}

	[Fact]
	public void J02_start_a_game()
	{
		Title();
		Run("click UI Root/Menu/StartButton", "tap"); // a tap during the fade calls no steward
		Assert.False(GameController.I.StageRoot.activeSelf);
		// After the three-second wait the fade has ended and play is running at stage 1, with four
		// lives, a score digit of 0 and no stewards yet.
		Run("wait 3");
		Assert.Equal(0, Towers);
		Assert.Equal(ApplicationManager.STATE.GAME, App.State.CurrentStateNo);
		Assert.Equal(STATE.PLAY, GameState);
		Assert.Equal(1, StageNum);
		Assert.Equal(4, Get<Life>("Life").GetCurrent());
		Assert.Equal("game_num_0", SpriteName("GameRightScoreNum"));
		float left = Get<Timer>("Timer").GetTimeLeft();
		Run("frames 10");
		// Ten frames later the timer has counted down.
		Assert.True(Get<Timer>("Timer").GetTimeLeft() < left);
	}

	[Fact]
	public void J03_taps_call_stewards_up_to_15()
	{
		Play();
		// The pause button is hit by a screen tap, yet it only pauses and adds no steward to the
		// tower.
		TapAt("PauseButton"); // a GUI button: no steward
		Assert.Equal(STATE.PAUSE, GameState);
		Assert.Equal(0, Towers);
		Run("click UI Root/PauseMenu/Panel Front/Button Close", "frames 2");
		// Each tap adds one steward. After 3 + 14 = 17 taps the tower holds 15, so taps past 15
		// are ignored.
		for (int i = 1; i <= 3; i++)
		{
			Run("tap");
			Assert.Equal(i, Towers);
		}
		for (int i = 0; i < 14; i++) Run("tap");
		Assert.Equal(15, Towers);
	}

	[Fact]
	public void J04_timer_and_gauge_run_out()
	{
		Play();
		Timer timer = Get<Timer>("Timer");
		Transform gauge = GameObject.Find("TimerGauge").transform;
		string digit = SpriteName("LeftNum");
		float scale = gauge.localScale.y;
		// Three taps and 1.1 seconds change the seconds digit and shrink the gauge. Once time is
		// out the timer reads 0 with a zero digit, the princess kick flag is set, and the steward
		// tower starts to rotate away from z = 0.
		Run("tap", "tap", "tap", "wait 1.1");
		Assert.NotEqual(digit, SpriteName("LeftNum"));
		Assert.True(gauge.localScale.y < scale);
		Assert.True(Until(() => timer.Status() == "TimeOver"));
		Assert.Equal(0f, timer.GetTimeLeft());
		Assert.Equal("timer_big_0", SpriteName("LeftNum"));
		Assert.True(GameObject.Find("Princess").GetComponent<Animator>().GetBool("KickAction"));
		Transform tower = GameObject.Find("Steward_parent").transform;
		Assert.True(Until(() => Get<Steward>("Steward").Status() == "Rotation"));
		Run("frames 3");
		Assert.NotEqual(0f, tower.eulerAngles.z);
	}

	[Fact]
	public void J05_exact_tower_bridges_the_gap()
	{
		Play();
		Steward steward = Get<Steward>("Steward");
		// Tapping exactly the stage's clear number makes the tower collide with the far platform,
		// and the steward goes through Transition to Wait without Fall or Landing. That moves to
		// stage 2 with all four lives and shows the exact-fit reward.
		for (int i = Get<Param>("Param").GetClearNum(); i > 0; i--) Run("tap");
		Assert.True(Until(() => steward.Status() == "Collision"));
		Assert.True(Get<Stage>("Stage").checkStewardCollision());
		List<string> seen = new List<string>();
		Assert.True(Until(() => { seen.Add(steward.Status()); return steward.Status() == "Wait"; }));
		Assert.Contains("Transition", seen);
		Assert.DoesNotContain("Fall", seen);
		Assert.DoesNotContain("Landing", seen);
		Assert.Equal(2, StageNum);
		Assert.Equal(4, Get<Life>("Life").GetCurrent());
		Assert.Equal("reward_pittari", SpriteName("Pittari"));
		// The next tap waits until the new stage has started, so that it is not taken by the stage
		// change.
		Assert.True(Until(() => Get<Timer>("Timer").Status() == "Wait" && Get<Stage>("Stage").isGameStarted()));
		Run("tap"); // too few: the tower's stewards drop and are removed
		Assert.True(Until(() => steward.Status() == "Fall"));
		Transform falling = GameObject.Find("FallDown").transform;
		// The dropped steward is parented under FallDown. Sixty frames, one second at 1/60 s, are
		// enough for it to pass its still phase and sink more than one unit.
		Assert.True(Until(() => falling.childCount == 1));
		Transform fallen = falling.GetChild(0);
		float y = fallen.position.y;
		Run("frames 60"); // still for up to 0.5 s, then falling faster
		Assert.True(fallen.position.y < y - 1f);
		Assert.True(Until(() => steward.Status() == "Wait"));
		// When the steward returns to Wait the fallen object is destroyed, one life is lost and
		// stage 2 is played again.
		Assert.True(fallen == null && falling.childCount == 0);
		Assert.Equal(3, Get<Life>("Life").GetCurrent());
		Assert.Equal(2, StageNum); // the stage again
		Assert.Equal("reward_peke_num_1", SpriteName("PekeNumber")); // one short
	}

	[Fact]
	public void J06_king_on_exact_tower_gives_a_life_back()
	{
		Play();
		// Two taps fall short at stage 1 and cost a life, taking it to 3.
		Round(2);
		Assert.Equal(3, Get<Life>("Life").GetCurrent());
		Steward steward = Get<Steward>("Steward");
		// Starting the counter three short of KingAppearNum lets the following round of three
		// exact taps bring the king in. Clearing that tower shows a figure of 3 and restores the
		// lost life to 4.
		steward.KingCounter = steward.KingAppearNum - 3;
		Round(3);
		Assert.Equal(2, StageNum);
		Assert.Equal("reward_figure_3", SpriteName("Figure"));
		Assert.Equal(4, Get<Life>("Life").GetCurrent());
	}

	[Fact]
	public void J07_next_stage_moves_everything_on()
	{
		Play();
		Transform princess = GameObject.Find("Princess").transform, camera = GameObject.Find("MainCamera").transform;
		Transform display = GameObject.Find("Display").transform, cloud = GameObject.FindGameObjectsWithTag("Cloud")[0].transform;
		// Positions are taken before the round so that the stage change can be shown to move the
		// princess, camera and display more than five units right and to move the cloud.
		Vector3 p = princess.position, c = camera.position, d = display.position, cl = cloud.position;
		Run("tap", "tap", "tap");
		Assert.True(Until(() => Get<Princess>("Princess").Status() == "Walk"));
		Assert.True(Until(() => Get<Princess>("Princess").Status() == "Wait" && Get<MainCamera>("MainCamera").Status() == "Wait"));
		Assert.Equal(2, StageNum);
		// The princess must end within four units of the stage 2 platform or past it.
		Assert.True(princess.position.x > GameObject.Find("stage2").transform.position.x - 4f && princess.position.x > p.x + 5f);
		Assert.True(camera.position.x > c.x + 5f);
		Assert.True(display.position.x > d.x + 5f);
		Assert.NotEqual(cl, cloud.position);
		// Clearing stage 1 makes the score 1. The digit sprite changes after stage 2 but keeps its
		// local x.
		Assert.Equal("game_num_1", SpriteName("GameRightScoreNum"));
		Assert.Equal(1, Save.Score);
		float digitX = GameObject.Find("GameRightScoreNum").transform.localPosition.x;
		Round(Get<Param>("Param").GetClearNum());
		Assert.Equal("game_num_2", SpriteName("GameRightScoreNum"));
		Assert.Equal(digitX, GameObject.Find("GameRightScoreNum").transform.localPosition.x); // the digit stays in place
	}

	[Fact]
	public void J08_stages_past_15()
	{
		Play();
		Param param = Get<Param>("Param");
		Transform camera = GameObject.Find("MainCamera").transform;
		float panelX = 0f;
		// Every stage from 1 to 30 is cleared by exact taps, so the loop ends at stage 31 with all
		// four lives.
		while (StageNum < 31)
		{
			int s = StageNum;
			if (s > 15)
			{
				// built from a random pattern: five platforms, its clear numbers (the fifth 3), time limit and camera z
				StageParam pattern = GameObject.Find("stage" + (s % 15 == 0 ? s + 1 : s)).transform.parent.GetComponent<StageParam>();
				int i = (s - 16) % 5;
				Assert.Equal(i < 4 && s % 15 != 0 ? pattern.ClearNum[i] : 3, param.GetClearNum());
				// The timer is allowed up to 0.3 s below the pattern's limit to cover frames that
				// pass before the check. Camera z is checked only from stage 17 on.
				Assert.InRange(Get<Timer>("Timer").GetTimeLeft(), pattern.TimeLimit - 0.3f, pattern.TimeLimit);
				if (s > 16) Assert.InRange(camera.position.z, pattern.CamPosZ - 0.3f, pattern.CamPosZ + 0.3f);
			}
			if (s == 29) // the move to 30 spawns the next background panel and slides both
			{
				// The taps are made by hand here, not through Round, so that both background
				// panels can be caught while they exist. Once the slide ends, the new panel lies
				// left of where it was caught and the old one is gone.
				for (int i = param.GetClearNum(); i > 0; i--) Run("tap");
				Assert.True(Until(() => GameObject.Find("CurrentBgSprite") != null));
				panelX = GameObject.Find("CurrentBgSprite").transform.position.x;
				Assert.NotNull(GameObject.Find("PastBgSprite"));
				Assert.True(Until(() => Get<Steward>("Steward").Status() == "Wait" && Get<Timer>("Timer").Status() == "Wait"));
			}
			else Round(param.GetClearNum());
			Assert.Equal(s + 1, StageNum);
			if (s == 16) Assert.True(Playing("bgm_ingame_1"));
		}
		Assert.True(Playing("bgm_ingame_2"));
		Assert.True(GameObject.Find("CurrentBgSprite").transform.position.x < panelX);
		Assert.Null(GameObject.Find("PastBgSprite"));
		Assert.Equal(4, Get<Life>("Life").GetCurrent());
		Stage stage = Get<Stage>("Stage");
		while (StageNum < 60) stage.GoNextStage(); // on to 60 by the judgement's own step
		Assert.Equal("ChangeStage", stage.Status());
		Assert.True(Playing("bgm_ingame_3"));
		Assert.StartsWith("PatternHard", GameObject.Find("stage61").transform.parent.name);
	}

	[Fact]
	public void J09_tutorial_steps()
	{
		// Play(false) starts with the tutorial. Its first message goes away on a tap and the hint
		// appears.
		Play(false);
		Assert.True(Save.playTutorial);
		Assert.Equal("tutorial_message_0", SpriteName("Content"));
		Run("tap");
		Assert.Null(SpriteName("Content"));
		Assert.Equal("tutorial_hint", SpriteName("Hint"));
		float left = Get<Timer>("Timer").GetTimeLeft();
		Run("tap", "tap", "wait 1");
		// While the hint shows, the timer does not move even with taps and a one-second wait.
		Assert.Equal(left, Get<Timer>("Timer").GetTimeLeft()); // stopped while the hint shows
		Assert.True(Until(() => StageNum == 2 && !Get<Stage>("Stage").isGameStarted()));
		Assert.Equal("tutorial_message_1", SpriteName("Content"));
		Assert.Equal("tutorial_arrow", SpriteName("Arrow"));
		// On stage 2 a tap swaps the second message and arrow for the second hint. Clearing the
		// one-steward round ends the tutorial and removes that hint.
		Run("tap");
		Assert.Equal("tutorial_hint", SpriteName("Hint2"));
		Round(1);
		Assert.False(Save.playTutorial);
		Assert.Null(SpriteName("Hint2"));
	}

	[Fact]
	public void J10_game_over()
	{
		Play(false);
		// Stage 1 is cleared with three taps and the tutorial message is dismissed. One-steward
		// rounds then keep falling short until the lives run out.
		Run("tap", "tap", "tap");
		Assert.True(Until(() => StageNum == 2 && !Get<Stage>("Stage").isGameStarted()));
		Run("tap");
		while (GameState == STATE.PLAY) Round(1);
		Assert.Equal(STATE.GAMEOVER, GameState);
		Run("wait 2.5");
		Assert.True(Open("UI Root/ResultClear/Panel Rank"));
		// A game over on stage 2 scores 1, and the result shows the first words sprite.
		Assert.Equal("1", Text("UI Root/ResultClear/Panel Background/Label Score"));
		Assert.Equal("result_words_0", SpriteName("Words Variable"));
		// The saved data is reloaded after a restart: one game played, the tutorial flag set and a
		// best of 1.
		Restart(); // what was saved
		SaveData.Load();
		CustomSaveData.Load();
		Assert.Equal(1, CustomSaveData.save_field.playGameCount);
		Assert.True(CustomSaveData.save_field.tutorialFlag);
		Assert.Equal(1, SaveData.SystemSaveData.CurrentRankingPoint);
	}

	[Fact]
	public void J11_clear_result_shows_stage_minus_one()
	{
		Play();
		// Four stage steps reach stage 5, and the clear result shows 5 - 1 = 4.
		for (int i = 0; i < 4; i++) Get<Stage>("Stage").GoNextStage();
		GameController.I.ChangeState(STATE.CLEAR);
		Run("frames 2");
		Assert.True(Open("UI Root/ResultClear/Panel Star"));
		Assert.Equal("4", Text("UI Root/ResultClear/Panel Background/Label Score"));
	}

	[Fact]
	public void J12_pause_and_resume()
	{
		Play();
		Round(3);
		// The stored best of 7 appears as the high-score digit on the pause menu. The current
		// score, 1 after one cleared stage, appears beside it.
		SaveData.SystemSaveData.CurrentRankingPoint = 7;
		TapAt("PauseButton");
		Assert.Equal(STATE.PAUSE, GameState);
		// Pausing sets timeScale to 0, so a one-second wait leaves the timer unchanged. After
		// closing, timeScale is back to 1 and the timer runs again.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Open("UI Root/PauseMenu"));
		Assert.Equal("result_num_1", SpriteName("PauseRightScoreNum"));
		Assert.Equal("hiscore_num_7", SpriteName("HiRightScoreNum"));
		float left = Get<Timer>("Timer").GetTimeLeft();
		Run("wait 1");
		Assert.Equal(left, Get<Timer>("Timer").GetTimeLeft());
		Run("click UI Root/PauseMenu/Panel Front/Button Close", "frames 5");
		Assert.Equal(STATE.PLAY, GameState);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Open("UI Root/PauseMenu"));
		Assert.True(Get<Timer>("Timer").GetTimeLeft() < left);
	}

	[Fact]
	public void J13_retry_from_the_pause_menu()
	{
		Play();
		// The start positions are taken before any round so that a retry can be shown to put the
		// camera and princess back exactly.
		Vector3 camera = GameObject.Find("MainCamera").transform.position, princess = GameObject.Find("Princess").transform.position;
		// Three exact taps clear stage 1 and two short taps on stage 2 lose a life. The retry from
		// the Escape pause menu must restore stage 1, four lives and normal time.
		Round(3);
		Round(2);
		Assert.Equal(3, Get<Life>("Life").GetCurrent());
		Run("key Escape", "click UI Root/PauseMenu/Panel Button/Button Retry", "wait 2.5");
		Assert.Equal(STATE.PLAY, GameState);
		Assert.Equal(1, StageNum);
		Assert.Equal(4, Get<Life>("Life").GetCurrent());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Open("UI Root/PauseMenu"));
		Assert.Equal(camera, GameObject.Find("MainCamera").transform.position);
		Assert.Equal(princess, GameObject.Find("Princess").transform.position);
	}

	[Fact]
	public void J13_retry_clears_three_digit_scores()
	{
		Play();
		while (StageNum < 101) Get<Stage>("Stage").GoNextStage();
		Run("frames 2");
		TapAt("PauseButton");
		Assert.Equal("result_num_1", SpriteName("PauseLeftLeftScoreNum"));
		Run("click UI Root/PauseMenu/Panel Front/Button Close", "frames 2");
		GameController.I.ChangeState(STATE.GAMEOVER);
		Run("frames 2");
		Assert.Equal("game_num_1", SpriteName("GameLeftLeftScoreNum"));
		Assert.NotNull(SpriteName("LeftLeftScoreNum"));
		// After the retry the score is 0, and both hundreds sprites are cleared.
		Run("click UI Root/ResultClear/Panel Rank/Button Retry", "wait 2.5");
		TapAt("PauseButton");
		Assert.Null(SpriteName("GameLeftLeftScoreNum")); // score 0 shows no hundreds digit
		Assert.Null(SpriteName("PauseLeftLeftScoreNum"));
	}

	[Fact]
	public void J14_back_to_the_title_from_the_result()
	{
		Play();
		Round(3);
		GameController.I.ChangeState(STATE.GAMEOVER);
		// Going back to the title from the result leaves the result screen destroyed. The game is
		// reset to Wait, stage 1 and four lives, and the title music is playing.
		Run("frames 2", "click UI Root/ResultClear/Panel Rank/Button Title", "wait 2.5");
		Assert.Equal(ApplicationManager.STATE.MENU, App.State.CurrentStateNo);
		Assert.True(Open("UI Root/Menu"));
		Assert.Null(GameObject.Find("ResultClear"));
		Assert.False(GameController.I.StageRoot.activeSelf);
		Assert.Equal(STATE.WAIT, GameState);
		Assert.Equal(1, StageNum);
		Assert.Equal(4, Get<Life>("Life").GetCurrent());
		Assert.True(Playing("bgm_title"));
	}
}
