// The rules the jobs rest on: landing judgement, stage progression and the clear number / time limit lookup,
// result message bands, the ranking name check, the game-over branches and EX2D press/release.
using System.Linq;
using UnityEngine;
using Xunit;
using STATE = GameController.STATE;

public class GameRuleTests : GameTest
{
	// Stage 1 asks for 3: too few is a fall and the stage again; too many land, the extra fly away, the stage passes.
	[Theory]
	[InlineData(2, "Fall", 1, "PekeNumber", "reward_peke_num_0")]
	[InlineData(5, "Landing", 2, "TriNumber", "reward_tri_num_1")]
	[InlineData(8, "Landing", 2, "Words", "reward_words_too_many")]
	public void Landing_judgement(int taps, string status, int stage, string popup, string sprite)
	{
		Play();
		Steward steward = Get<Steward>("Steward");
		for (int i = 0; i < taps; i++) Run("tap");
		Assert.True(Until(() => steward.Status() == status));
		int flown = 0;
		Assert.True(Until(() =>
		{
			flown = Mathf.Max(flown, GameObject.FindGameObjectsWithTag("FlyAway").Length);
			return steward.Status() == "Wait" && Get<Timer>("Timer").Status() == "Wait";
		}));
		Assert.Equal(stage, StageNum);
		Assert.Equal(3, Get<Life>("Life").GetCurrent());
		Assert.Equal(sprite, SpriteName(popup));
		Assert.Equal(status == "Landing" ? taps - 3 : 0, flown);
	}

	// Stages 1-14 from Param, 15/30/45/60 ask 3, the rest from the pattern each stage came from; a new pattern block
	// and a BGM change at 15, 30, 45 (same BGM) and 60.
	[Fact]
	public void Stage_progression_and_lookup()
	{
		Play();
		Stage stage = Get<Stage>("Stage");
		Param param = Get<Param>("Param");
		Timer timer = Get<Timer>("Timer");
		StageConstructer constructer = Get<StageConstructer>("StageConstructer");
		for (int s = 1; s <= 61; s++)
		{
			Assert.Equal(s, stage.GetStageNum());
			timer.Reset();
			if (s < 15)
			{
				Assert.Equal(param.clearNum[s - 1], param.GetClearNum());
				Assert.Equal(param.TimeLimit[s - 1], timer.GetTimeLeft());
			}
			else if (s % 15 == 0)
				Assert.Equal(3, param.GetClearNum());
			if (s > 15)
			{
				int t = s % 15 == 0 ? s + 1 : s, i = (t - 16) % 5; // a block's first stage takes the new block's values
				StageParam pattern = GameObject.Find("stage" + t).transform.parent.GetComponent<StageParam>();
				Assert.StartsWith(t <= 30 ? "PatternEasy" : t <= 45 ? "PatternMiddle" : "PatternHard", pattern.name);
				if (s % 15 != 0) Assert.Equal(i < 4 ? pattern.ClearNum[i] : 3, param.GetClearNum());
				Assert.Equal(pattern.TimeLimit, timer.GetTimeLeft());
				Assert.Equal(pattern.CamPosZ, constructer.GetCamPos());
			}
			int bgm = GameObject.Find("SoundManager").GetComponents<AudioSource>().Where(a => a.isPlaying && a.clip != null && a.clip.name.StartsWith("bgm_ingame_"))
				.Max(a => int.Parse(a.clip.name.Substring(11)));
			Assert.Equal(s < 15 ? 0 : s < 30 ? 1 : s < 60 ? 2 : 3, bgm);
			if (s == 61) break;
			stage.GoNextStage();
			Assert.Equal(s + 1 >= 15 && (s + 1) % 15 == 0 ? "ChangeStage" : "Transition", stage.Status());
		}
	}

	[Fact]
	public void Result_message_bands()
	{
		Play();
		GameController.I.ChangeState(STATE.GAMEOVER);
		Run("frames 2");
		Result result = Get<Result>("Score");
		int[,] bands = { { 15, 0, 0 }, { 16, 1, 0 }, { 30, 1, 0 }, { 31, 2, 0 }, { 45, 2, 0 }, { 46, 3, 1 }, { 60, 3, 1 }, { 61, 4, 1 }, { 75, 4, 1 }, { 76, 5, 2 } };
		for (int i = 0; i < bands.GetLength(0); i++)
		{
			result.DisplayMessage(bands[i, 0]);
			Assert.Equal("score " + bands[i, 0] + ": result_words_" + bands[i, 1] + " result_face_" + bands[i, 1] + " result_balloon_" + bands[i, 2],
				"score " + bands[i, 0] + ": " + SpriteName("Words Variable") + " " + SpriteName("Face Variable") + " " + SpriteName("BalloonWords Variable"));
		}
	}

	[Theory]
	[InlineData("Abc123", true)]
	[InlineData("", false)]
	[InlineData("名前", false)]
	[InlineData("ab\U0001F600", false)]
	[InlineData("a_b!", false)]
	public void Ranking_name_check(string name, bool accepted)
	{
		Title();
		App.UI.RegisterRanking.Open();
		if (name.Length > 0) Run("type UI Root/RegisterRanking/Input " + name);
		Run("click UI Root/RegisterRanking/OKButton");
		Assert.Equal(accepted, !Open("UI Root/RegisterRanking"));
		Assert.Equal(!accepted, Open("UI Root/RegisterRanking/NameAlert"));
		Assert.Equal(accepted ? name : null, SaveData.SystemSaveData.UserName);
		if (accepted) return;
		Run("click UI Root/RegisterRanking/NameAlert/OKButton", "click UI Root/RegisterRanking/CancelButton");
		Assert.False(Open("UI Root/RegisterRanking"));
	}

	// Sign-up on a new best without a name (from the second play); else a review once, after more than 4 plays
	// with a best over 35.
	[Theory]
	[InlineData(1, 0, "", 2, false, true, false)]
	[InlineData(5, 40, "Abc", 2, false, false, true)]
	[InlineData(5, 10, "Abc", 40, false, false, true)]
	[InlineData(5, 10, "", 40, false, true, false)]
	[InlineData(5, 40, "Abc", 2, true, false, false)]
	[InlineData(3, 40, "Abc", 2, false, false, false)]
	public void Game_over_branches(int plays, int best, string name, int score, bool reviewed, bool signUp, bool review)
	{
		CustomSaveData.save_field = new CustomSaveData.SaveField { playGameCount = plays, reviewFlag = reviewed };
		SaveData.SystemSaveData.CurrentRankingPoint = best;
		SaveData.SystemSaveData.UserName = name;
		SaveData.Save();
		Play();
		for (int i = 0; i < score; i++) Get<Stage>("Stage").GoNextStage();
		GameController.I.ChangeState(STATE.GAMEOVER);
		Run("frames 2");
		Assert.Equal(signUp, Open("UI Root/RegisterRanking"));
		Assert.Equal(review, Native.Calls.Contains("goReview()"));
		CustomSaveData.Load();
		Assert.Equal(reviewed || review, CustomSaveData.save_field.reviewFlag);
		Assert.Equal(plays + 1, CustomSaveData.save_field.playGameCount);
	}

	[Fact]
	public void EX2D_press_and_release()
	{
		Play();
		GameUI ui = Get<GameUI>("GameUI");
		EX2D_Button button = Get<EX2D_Button>("PauseButton");
		Vector3 on = ScreenOf("PauseButton"), off = new Vector3(240, 400, 0);
		System.Action<Vector3, Vector3> tap = (down, up) =>
		{
			EngineHost.MouseDown(down);
			Run("frames 1");
			EngineHost.MouseUp(up);
			Run("frames 1");
		};
		tap(on, off); // released elsewhere
		Assert.Equal(STATE.PLAY, GameState);
		Assert.Equal(1f, button.transform.localScale.x);
		tap(off, on); // pressed elsewhere
		Assert.Equal(STATE.PLAY, GameState);
		ui.Open("Slide"); // opening
		tap(on, on);
		Assert.Equal(STATE.PLAY, GameState);
		ui.OnOpened();
		button.ButtonEnable = false;
		tap(on, on);
		Assert.Equal(STATE.PLAY, GameState);
		button.ButtonEnable = true;
		ui.BackKeyEnabled = false;
		Run("key Escape");
		Assert.Equal(STATE.PLAY, GameState);
		ui.BackKeyEnabled = true;
		ui.ControllerEnabled = false;
		Run("key Escape");
		tap(on, on);
		Assert.Equal(STATE.PLAY, GameState);
		ui.ControllerEnabled = true;
		tap(on, on);
		Assert.Equal(STATE.PAUSE, GameState);
	}
}
