// The rules the jobs rest on: landing judgement, result message bands, the ranking name check, the game-over
// branches and EX2D press/release.
using UnityEngine;
using Xunit;
using STATE = GameController.STATE;

public class GameRuleTests : GameTest
{
	// Stage 1 asks for 3: too many land, the extra fly away, the stage passes (too few: J05).
	[Theory]
	[InlineData(5, "TriNumber", "reward_tri_num_1")]
	[InlineData(8, "Words", "reward_words_too_many")]
	public void Landing_judgement(int taps, string popup, string sprite)
	{
		Play();
		Steward steward = Get<Steward>("Steward");
		for (int i = 0; i < taps; i++) Run("tap");
		Assert.True(Until(() => steward.Status() == "Landing"));
		int flown = 0;
		// Keeps the most FlyAway-tagged objects seen in any one frame while waiting for steward
		// and timer to be back in Wait, so objects removed before the wait ends still count.
		Assert.True(Until(() =>
		{
			flown = Mathf.Max(flown, GameObject.FindGameObjectsWithTag("FlyAway").Length);
			return steward.Status() == "Wait" && Get<Timer>("Timer").Status() == "Wait";
		}));
		Assert.Equal(2, StageNum);
		Assert.Equal(3, Get<Life>("Life").GetCurrent());
		Assert.Equal(sprite, SpriteName(popup));
		// Stage 1 takes 3, so 5 taps leave 2 flying away and 8 taps leave 5.
		Assert.Equal(taps - 3, flown);
	}

	[Fact]
	public void Result_message_bands()
	{
		Play();
		// Forced straight to GAMEOVER; the two frames let the result screen set up before
		// DisplayMessage is called directly.
		GameController.I.ChangeState(STATE.GAMEOVER);
		Run("frames 2");
		Result result = Get<Result>("Score");
		// Rows are score, words and face index, balloon index: the index steps up after each 15
		// points (15 gives 0, 16 gives 1, 76 gives 5), and the balloon after 45 and after 75.
		int[,] bands = { { 15, 0, 0 }, { 16, 1, 0 }, { 30, 1, 0 }, { 31, 2, 0 }, { 45, 2, 0 }, { 46, 3, 1 }, { 60, 3, 1 }, { 61, 4, 1 }, { 75, 4, 1 }, { 76, 5, 2 } };
		for (int i = 0; i < bands.GetLength(0); i++)
		{
			result.DisplayMessage(bands[i, 0]);
			Assert.Equal("score " + bands[i, 0] + ": result_words_" + bands[i, 1] + " result_face_" + bands[i, 1] + " result_balloon_" + bands[i, 2],
				"score " + bands[i, 0] + ": " + SpriteName("Words Variable") + " " + SpriteName("Face Variable") + " " + SpriteName("BalloonWords Variable"));
		}
	}

	// Refused names: empty, with a surrogate pair, with symbols (J18 signs up with an accepted one).
	[Theory]
	[InlineData("")]
	[InlineData("ab\U0001F600")]
	[InlineData("a_b!")]
	public void Ranking_name_check(string name)
	{
		Title();
		App.UI.RegisterRanking.Open();
		// The empty case types nothing and leaves the field blank.
		if (name.Length > 0) Run("type UI Root/RegisterRanking/Input " + name);
		Run("click UI Root/RegisterRanking/OKButton");
		Assert.True(Open("UI Root/RegisterRanking"));
		Assert.True(Open("UI Root/RegisterRanking/NameAlert"));
		// UserName is still the null of the fresh SaveData from Restart, so the refused name was
		// not stored.
		Assert.Null(SaveData.SystemSaveData.UserName);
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
		// Each GoNextStage adds one to the score that the game over compares with the best, so in
		// row four 40 beats 10 with no name and sign-up comes instead of a review.
		for (int i = 0; i < score; i++) Get<Stage>("Stage").GoNextStage();
		GameController.I.ChangeState(STATE.GAMEOVER);
		Run("frames 2");
		Assert.Equal(signUp, Open("UI Root/RegisterRanking"));
		Assert.Equal(review, Native.Calls.Contains("goReview()"));
		// Read back from storage, so the asserts see what the game over saved: the review flag set
		// once a review was asked for, and one more play.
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
		// Press and release each get their own frame.
		System.Action<Vector3, Vector3> tap = (down, up) =>
		{
			EngineHost.MouseDown(down);
			Run("frames 1");
			EngineHost.MouseUp(up);
			Run("frames 1");
		};
		tap(on, off); // released elsewhere
		Assert.Equal(STATE.PLAY, GameState);
		// A release off the button neither pauses nor leaves it scaled as pressed.
		Assert.Equal(1f, button.transform.localScale.x);
		tap(off, on); // pressed elsewhere
		Assert.Equal(STATE.PLAY, GameState);
		ui.Open("Slide"); // opening
		// Taps are ignored until OnOpened ends the opening.
		tap(on, on);
		Assert.Equal(STATE.PLAY, GameState);
		ui.OnOpened();
		button.ButtonEnable = false;
		tap(on, on);
		Assert.Equal(STATE.PLAY, GameState);
		button.ButtonEnable = true;
		// With the back key off, Escape must not pause; with the controller off below, neither
		// Escape nor a tap does.
		ui.BackKeyEnabled = false;
		Run("key Escape");
		Assert.Equal(STATE.PLAY, GameState);
		ui.BackKeyEnabled = true;
		ui.ControllerEnabled = false;
		Run("key Escape");
		tap(on, on);
		Assert.Equal(STATE.PLAY, GameState);
		ui.ControllerEnabled = true;
		// Only with button, back key and controller all enabled does a press and release on the
		// button pause.
		tap(on, on);
		Assert.Equal(STATE.PAUSE, GameState);
	}
}
