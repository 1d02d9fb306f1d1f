// Jobs J15 to J27, J30 and J32 of JOBS.md: the screens, sharing, ranking, sound, ads, save data, EX2D, the old
// title flow, the inventory examples and the motion helpers, driven as the player drives them.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using STATE = GameController.STATE;
using APP = ApplicationManager.STATE;

public class ScreenJobTests : GameTest
{
	/// <summary>
	/// The most recent URL the host was asked to open, or null if none has been opened.
	/// </summary>
	static string LastUrl { get { return EngineHost.OpenedUrls.LastOrDefault(); } }

	/// <summary>
	/// Steps through stage - 1 stage changes and then forces a game over, so the score is stage -
	/// 1. For example, GameOver(3) ends with a score of 2. The two frames let the result screen
	/// open.
	/// </summary>
	void GameOver(int stage)
	{
		for (int i = 1; i < stage; i++) Get<Stage>("Stage").GoNextStage();
		GameController.I.ChangeState(STATE.GAMEOVER);
		Run("frames 2");
	}

	[Fact]
	public void J15_how_to_play()
	{
		Play();
		Run("key Escape", "click UI Root/PauseMenu/Panel Button/HowTo");
		Assert.True(Open("UI Root/HowTo"));
		// While How to Play is open the fade sits at 0.7; closing it clears the fade.
		Assert.Equal(0.7f, App.UI.FadeAlpha, 3);
		Run("click UI Root/HowTo/CloseButton");
		Assert.False(Open("UI Root/HowTo"));
		Assert.Equal(0f, App.UI.FadeAlpha);
		Run("click UI Root/PauseMenu/Panel Front/Button Close");
		Assert.Equal(STATE.PLAY, GameState);
	}

	[Fact]
	public void J16_web_views()
	{
		Play();
		// The recommendation web view loads the pickup list from the API URL, with the language,
		// app, window and market as parameters. Ads are turned off while it shows.
		Run("key Escape", "click UI Root/PauseMenu/Panel Button/RecommendApplication");
		WebViewObject view = WebViewObject.Last;
		Assert.Equal(Property.ApiUrl + "ads/pickuplist?lang=ja&app=com.example.goprincess&window=portrait&market=google", view.Url);
		Assert.True(view.Visible);
		Assert.False(Native.AdsEnabled);
		// A link chosen inside the web view is opened externally. Closing the panel destroys the
		// view and turns ads back on.
		Run("webview-event https://apps.example/catpuzzle");
		Assert.Equal("https://apps.example/catpuzzle", LastUrl);
		Run("click UI Root/RecommendApp/CloseButton");
		Assert.False(Open("UI Root/RecommendApp"));
		Assert.True(view == null && Native.AdsEnabled);
		Run("click UI Root/PauseMenu/Panel Button/Pricy");
		Assert.Equal("http://publisher.example/app/privacypolicy/?lang=ja&app=com.example.goprincess", WebViewObject.Last.Url);
		// With the network off no web view is made, the panel stays closed and a native message is
		// shown instead.
		Run("click UI Root/PrivacyPolicy/CloseButton", "network off", "click UI Root/PauseMenu/Panel Button/RecommendApplication");
		Assert.Null(WebViewObject.Last);
		Assert.False(Open("UI Root/RecommendApp"));
		Assert.StartsWith("ShowMessage(", Native.Calls.Last());
		Run("network on", "click UI Root/PauseMenu/Panel Front/Button Close");
		// The privacy page opened from ranking sign-up closes back to the sign-up panel, which
		// stays open.
		App.UI.RegisterRanking.Open(); // as a game over opens it
		Run("click UI Root/RegisterRanking/PrivacyButton");
		Assert.StartsWith(UIPrivacyPolicy.POLICY_URL + "?lang=ja", WebViewObject.Last.Url);
		Run("click UI Root/PrivacyPolicy/CloseButton");
		Assert.True(Open("UI Root/RegisterRanking") && !Open("UI Root/PrivacyPolicy"));
	}

	[Fact]
	public void J17_sns_share()
	{
		Title();
		// Each share link carries the URL-escaped share message of the current language.
		string text = Uri.EscapeDataString(App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG));
		Run("click UI Root/Menu/ShareButton");
		// With the language Japanese the LINE button is placed first, at x = 0.
		Assert.Equal(0f, Get<Transform>("LineButton").localPosition.x); // Japanese: LINE first
		Run("click UI Root/SNSMenu/Scale/TwitterButton");
		Assert.StartsWith("https://twitter.com/intent/tweet?text=" + text, LastUrl);
		Run("click UI Root/SNSMenu/Scale/LineButton");
		Assert.StartsWith("line://msg/text/" + text, LastUrl);
		Run("click UI Root/SNSMenu/Scale/WhatsAppButton");
		Assert.StartsWith("whatsapp://send?text=" + text, LastUrl);
		Run("click UI Root/SNSMenu/Scale/FacebookButton");
		// The Facebook share goes through a native call with the app link and the message, not
		// through an opened URL.
		Assert.StartsWith("postFacebook(" + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL), Native.Calls.Last());
		Assert.Contains(App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG), Native.Calls.Last());
		// The Google+ button first calls the native sign-in and opens its own panel. Its share
		// button opens the share URL and closes that panel.
		Run("click UI Root/SNSMenu/Scale/GooglePlusButton");
		Assert.Contains("signInGooglePlus()", Native.Calls);
		Run("click UI Root/GooglePlus/ShareButton");
		Assert.StartsWith("https://plus.google.com/share?text=" + text, LastUrl);
		Assert.False(Open("UI Root/GooglePlus"));
		Run("click UI Root/SNSMenu/Scale/CloseButton", "wait 0.5");
		Assert.False(Open("UI Root/SNSMenu"));
		// With only WhatsApp installed and the language English, the LINE button is hidden,
		// WhatsApp comes first and the tweet uses the English message.
		Run("apps com.whatsapp", "language English", "click UI Root/Menu/ShareButton");
		Assert.False(Open("UI Root/SNSMenu/Scale/LineButton"));
		Assert.Equal(0f, Get<Transform>("WhatsAppButton").localPosition.x); // English: WhatsApp first
		Run("click UI Root/SNSMenu/Scale/TwitterButton");
		Assert.StartsWith("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(Message.Get(Message.Game_msg.COMMON_SNS_MSG, ApplicationManager.LANGUAGE.ENGLISH)), LastUrl);
		Run("click UI Root/SNSMenu/Scale/CloseButton", "wait 0.5", "click UI Root/Menu/StartButton", "wait 3");
		// Sharing from a game-over result at score 2 uses the first result message, not the common
		// one.
		GameOver(3);
		Run("click UI Root/ResultClear/Panel Background/Button SNS", "click UI Root/SNSMenu/Scale/TwitterButton");
		Assert.Contains(Uri.EscapeDataString(App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG)), LastUrl);
	}

	[Fact]
	public void J18_ranking_sign_up()
	{
		StartServer();
		CustomSaveData.save_field.playGameCount = 1;
		Play();
		// Game over at stage 3, a score of 2, opens ranking sign-up because no user name is stored
		// yet.
		GameOver(3); // a new best, 2, without a name
		Assert.True(Open("UI Root/RegisterRanking"));
		// A name with a hyphen is refused with an alert. The plain name is stored, the app moves
		// to the ranking state and the server holds a score of 2 under that name.
		Run("type UI Root/RegisterRanking/Input Hana-7", "click UI Root/RegisterRanking/OKButton");
		Assert.True(Open("UI Root/RegisterRanking/NameAlert"));
		Run("click UI Root/RegisterRanking/NameAlert/OKButton", "type UI Root/RegisterRanking/Input Hana7", "click UI Root/RegisterRanking/OKButton");
		Assert.False(Open("UI Root/RegisterRanking"));
		Assert.Equal("Hana7", SaveData.SystemSaveData.UserName);
		Assert.True(Until(() => App.State.CurrentStateNo == APP.RANKING));
		Assert.Contains("\"name\":\"Hana7\",\"score\":\"2\"", Api("ranking/get?name=Hana7"));
	}

	[Fact]
	public void J19_ranking_screen()
	{
		StartServer();
		// Eight players score 99 down to 92 and the user scores 20, so the user ranks ninth at row
		// Item_08, shown in the highlight colour markup.
		for (int i = 1; i <= 8; i++) Api("ranking/send?name=P" + i + "&score=" + (100 - i));
		Api("ranking/send?name=Me&score=20");
		SaveData.SystemSaveData.UserName = "Me";
		SaveData.SystemSaveData.CurrentRankingPoint = 20;
		SaveData.Save();
		Title();
		Run("click UI Root/Menu/RankingButton");
		Assert.True(Until(() => Open("UI Root/Ranking/DraggablePanel/Grid/Item_08")));
		Assert.Equal(APP.RANKING, App.State.CurrentStateNo);
		Assert.True(Open("UI Root/Ranking/Tab Weekly/On"));
		Assert.False(Open("UI Root/Ranking/DraggablePanel/Grid/Item_09"));
		Assert.Equal("P1", Text("UI Root/Ranking/DraggablePanel/Grid/Item_00/Name"));
		Assert.Equal("99", Text("UI Root/Ranking/DraggablePanel/Grid/Item_00/Score"));
		Assert.Equal("[FF6600]Me[-]", Text("UI Root/Ranking/DraggablePanel/Grid/Item_08/Name"));
		Assert.Contains("Me", Text("UI Root/Ranking/MyName"));
		Assert.Contains("9", Text("UI Root/Ranking/MyRank"));
		Assert.Contains("20", Text("UI Root/Ranking/MyHighScore"));
		// The Mine tab starts five places above the user, so P4 to P8 take rows 0 to 4, the user
		// takes row 5 and row 6 does not exist.
		Run("click UI Root/Ranking/Tab Mine");
		Assert.True(Open("UI Root/Ranking/Tab Mine/On") && !Open("UI Root/Ranking/Tab Weekly/On"));
		Assert.Equal("P4", Text("UI Root/Ranking/DraggablePanel/Grid/Item_00/Name")); // five above me
		Assert.False(Open("UI Root/Ranking/DraggablePanel/Grid/Item_06"));
		Run("click UI Root/Ranking/Tab Top");
		Assert.Equal("P1", Text("UI Root/Ranking/DraggablePanel/Grid/Item_00/Name"));
		Run("click UI Root/Ranking/CloseButton", "wait 2.5");
		Assert.Equal(APP.MENU, App.State.CurrentStateNo);
		Assert.True(Open("UI Root/Menu") && !Open("UI Root/Ranking"));
		Run("click UI Root/Menu/StartButton", "wait 3");
		GameOver(2);
		// Opening ranking from the result and closing it returns to the game state with the result
		// still open. Doing it twice checks that the return works more than once.
		for (int i = 0; i < 2; i++) // from the result and back to it, twice
		{
			Run("click UI Root/ResultClear/Panel Rank/Button Ranking");
			Assert.True(Until(() => Open("UI Root/Ranking/DraggablePanel/Grid/Item_08")));
			Run("click UI Root/Ranking/CloseButton", "wait 2.5");
			Assert.Equal(APP.GAME, App.State.CurrentStateNo);
			Assert.True(Open("UI Root/ResultClear") && !Open("UI Root/Ranking"));
		}
	}

	[Fact]
	public void J20_sound_switch()
	{
		Title();
		AudioSource[] sources = Get<SoundManager>("SoundManager").GetComponents<AudioSource>();
		// One switch turns both music and effects off together. The setting is saved and every
		// AudioSource on the sound manager is muted; pressing it again undoes both.
		Run("click UI Root/Menu/SoundButton", "click UI Root/Sound/Scale/SwitchButton", "frames 2");
		SaveData.Load();
		Assert.False(SaveData.SystemSaveData.BGEnabled || SaveData.SystemSaveData.SEEnabled);
		Assert.All(sources, s => Assert.True(s.mute));
		Run("click UI Root/Sound/Scale/SwitchButton", "frames 2");
		SaveData.Load();
		Assert.True(SaveData.SystemSaveData.BGEnabled && SaveData.SystemSaveData.SEEnabled);
		Assert.All(sources, s => Assert.False(s.mute));
		Run("click UI Root/Sound/Scale/CloseButton");
		Assert.False(Open("UI Root/Sound"));
	}

	[Fact]
	public void J21_sound()
	{
		Title();
		Assert.True(Playing("bgm_title"));
		Run("click UI Root/Menu/StartButton", "wait 3");
		// Starting a game swaps the title music for the first in-game track.
		Assert.True(Playing("bgm_ingame_0") && !Playing("bgm_title"));
		for (int i = 0; i < 3; i++)
		{
			Run("tap");
			Assert.True(Playing("se_coming_" + i)); // rises with each steward
		}
		Assert.True(Until(() => Get<Steward>("Steward").Status() == "Collision"));
		Run("frames 1");
		// The success voice is one of two lines, so either may be playing.
		Assert.True(Playing("se_magic_success") && (Playing("voice_success_0") || Playing("voice_success_1")));
		Assert.True(Until(() => Get<Princess>("Princess").Status() == "Walk"));
		Run("frames 1");
		Assert.True(Playing("se_girl_walking"));
		while (GameState == STATE.PLAY) Round(1);
		// A longer limit is passed to Until because the result music only begins after the
		// game-over sequence.
		Assert.True(Until(() => Playing("bgm_result"), 5));
		Assert.False(Playing("bgm_ingame_0"));
	}

	[Fact]
	public void J22_ads_panels_with_the_server()
	{
		StartServer();
		Play();
		Run("key Escape");
		TextMesh title = Get<TextMesh>("UI Root/PauseMenu/PauseAds/Text");
		// The ad titles come from the test server, so Until waits for the request to fill in the
		// first title.
		Assert.True(Until(() => title.text == "タワーナイト"));
		Assert.True(Get<UIPanel>("PauseAds").enabled && Open("UI Root/PauseMenu/PauseAds/AdSprite"));
		Assert.Equal(32f, Get<Transform>("UI Root/PauseMenu/PauseAds/AdSprite").localScale.x); // the icon's size
		Run("click UI Root/PauseMenu/PauseAds/NextButton");
		Assert.True(Until(() => title.text == "ねこパズル"));
		// Tapping the ad opens its link and records a page view under the pause-ad path with that
		// ad's title.
		Run("click UI Root/PauseMenu/PauseAds/AdSprite");
		Assert.Equal("https://apps.example/catpuzzle", LastUrl);
		Assert.Equal("TrackPageView(/pause_ad/ねこパズル)", Native.Calls.Last());
		// Two steps back from the second ad pass the first and wrap round to the last.
		Run("click UI Root/PauseMenu/PauseAds/PrevButton", "click UI Root/PauseMenu/PauseAds/PrevButton");
		Assert.True(Until(() => title.text == "おかしやさん")); // wraps to the last
		Run("click UI Root/PauseMenu/Panel Front/Button Close");
		GameOver(2);
		// The result screen shows icons 0 to 2 and no icon 3, one per ad the server returns.
		// Tapping icon 1 opens the same ad as the second pause ad and tracks it under the
		// result-ad path.
		Assert.True(Until(() => Open("UI Root/ResultClear/Panel Background/ResultAds/AdsIcon_2")));
		Assert.False(Open("UI Root/ResultClear/Panel Background/ResultAds/AdsIcon_3"));
		Run("click UI Root/ResultClear/Panel Background/ResultAds/AdsIcon_1");
		Assert.Equal("https://apps.example/catpuzzle", LastUrl);
		Assert.Equal("TrackPageView(/result_ad/ねこパズル)", Native.Calls.Last());
	}

	[Fact]
	public void J22_ads_panels_hidden_without_the_server()
	{
		// Without the server the pause ad panel stays disabled, with no image, and the result ad
		// group never opens.
		Play();
		Run("key Escape", "wait 1");
		Assert.False(Get<UIPanel>("PauseAds").enabled);
		Assert.False(Open("UI Root/PauseMenu/PauseAds/AdSprite"));
		Run("click UI Root/PauseMenu/Panel Front/Button Close");
		GameOver(2);
		Run("wait 1");
		Assert.False(Open("UI Root/ResultClear/Panel Background/ResultAds"));
	}

	[Fact]
	public void J23_stage_select()
	{
		Play();
		GameOver(2);
		// Stage select replaces the result screen. Its recommend button opens the same pickup-list
		// web view as the pause menu, and closing it returns to the title.
		Run("click UI Root/ResultClear/Panel Rank/Button StageSelect", "wait 3.5");
		Assert.Equal(APP.STAGESELECT, App.State.CurrentStateNo);
		Assert.True(Open("UI Root/StageSelect"));
		Assert.Null(GameObject.Find("ResultClear"));
		Run("click UI Root/StageSelect/RecommendButton");
		Assert.True(Open("UI Root/RecommendApp"));
		Assert.Contains("ads/pickuplist?", WebViewObject.Last.Url);
		Run("click UI Root/RecommendApp/CloseButton");
		Assert.False(Open("UI Root/RecommendApp"));
		Run("click UI Root/StageSelect/CloseButton", "wait 2.5");
		Assert.Equal(APP.MENU, App.State.CurrentStateNo);
		Assert.True(Open("UI Root/Menu") && !Open("UI Root/StageSelect"));
	}

	[Fact]
	public void J24_save_data_kept_over_a_restart()
	{
		// Starting from one game played, one more game, the sound switched off, a best of 2 and a
		// name should survive a restart. That gives a count of 2, the tutorial flag, 2, the name
		// and both sound flags false, with every audio source muted again on load.
		CustomSaveData.save_field.playGameCount = 1;
		Title();
		Run("click UI Root/Menu/SoundButton", "click UI Root/Sound/Scale/SwitchButton", "click UI Root/Sound/Scale/CloseButton",
			"click UI Root/Menu/StartButton", "wait 3");
		GameOver(3);
		Run("type UI Root/RegisterRanking/Input Kei5", "click UI Root/RegisterRanking/OKButton");
		Restart();
		Title(false);
		Assert.Equal(new object[] { 2, true, 2, "Kei5", false, false },
			new object[] { CustomSaveData.save_field.playGameCount, CustomSaveData.save_field.tutorialFlag,
				SaveData.SystemSaveData.CurrentRankingPoint, SaveData.SystemSaveData.UserName, SaveData.SystemSaveData.BGEnabled,
				SaveData.SystemSaveData.SEEnabled });
		Assert.All(Get<SoundManager>("SoundManager").GetComponents<AudioSource>(), s => Assert.True(s.mute));
	}

	[Fact]
	public void J25_ex2d_button()
	{
		Play();
		Transform button = GameObject.Find("PauseButton").transform;
		Vector3 p = ScreenOf("PauseButton");
		// Pressing the pause button only scales it to 1.05. The pause happens on release, which
		// also restores the scale, and adds no steward.
		EngineHost.MouseDown(p);
		Run("frames 1");
		Assert.Equal(1.05f, button.localScale.x, 4);
		Assert.Equal(STATE.PLAY, GameState);
		EngineHost.MouseUp(p);
		Run("frames 1");
		Assert.Equal(1f, button.localScale.x);
		Assert.Equal(STATE.PAUSE, GameState);
		Assert.Equal(0, Towers);
		// After the menu is closed, Escape pauses the game again.
		Run("click UI Root/PauseMenu/Panel Front/Button Close", "key Escape");
		Assert.Equal(STATE.PAUSE, GameState);
	}

	[Fact]
	public void J26_ex2d_colours_follow()
	{
		Play();
		EX2D_AnimateSpriteColor sprite = Get<EX2D_AnimateSpriteColor>("PauseButton");
		EX2D_AnimateFontColor font = Get<EX2D_AnimateFontColor>("PauseLabel");
		exSpriteFont label = Get<exSpriteFont>("PauseLabel");
		// The animated colour components copy their values onto the sprite and font each frame.
		// The font colour goes to both the top and bottom colours.
		sprite.color = Color.red;
		font.color = Color.blue;
		font.outLineColor = Color.green;
		Run("frames 1");
		Assert.Equal(Color.red, Get<exSprite>("PauseButton").color);
		Assert.Equal(new[] { Color.blue, Color.blue, Color.green }, new[] { label.topColor, label.botColor, label.outlineColor });
		// With the outline off, a new outline colour is not copied, so the outline stays green
		// while the main colour still follows.
		label.useOutline = false;
		font.outLineColor = Color.black;
		font.color = Color.white;
		Run("frames 1");
		Assert.Equal(new[] { Color.white, Color.white, Color.green }, new[] { label.topColor, label.botColor, label.outlineColor });
	}

	[Fact]
	public void J27_old_title_flow()
	{
		CustomSaveData.save_field.tutorialFlag = true;
		CustomSaveData.Save();
		// One second after Start the Title scene is still loaded. After a further 0.7 s Stage1 has
		// loaded, with a single sound manager present.
		Run("load Title", "frames 2", "click Title/StartButton", "wait 1");
		Assert.Equal("Title", Application.loadedLevelName);
		Run("wait 0.7");
		Assert.Equal("Stage1", Application.loadedLevelName);
		Assert.Single(GameObject.FindGameObjectsWithTag("SoundManager"));
		Run("click UI Root/Menu/StartButton", "wait 3");
		Assert.Equal(240f, Get<Transform>("RestartButton").position.x); // hidden while the stage runs
		Transform stop = GameObject.Find("Stop").transform;
		float y = stop.position.y;
		// Stopping time sets timeScale to 0 and raises the Stop object by 14.5 units; starting
		// time lowers it back and restores timeScale 1.
		Run("click StageMenu/StopTimeButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(y + 14.5f, stop.position.y, 3);
		Run("click StageMenu/StartTimeButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(y, stop.position.y, 3);
		Stage before = Get<Stage>("Stage");
		// Retry reloads Stage1: the old Stage component is destroyed and the app is at the menu.
		Run("click StageMenu/RetryButton", "wait 1.7");
		Assert.True(before == null && Application.loadedLevelName == "Stage1" && App.State.CurrentStateNo == APP.MENU);
		// Going to the title while time is stopped still leaves timeScale at 1.
		Run("click StageMenu/StopTimeButton", "click StageMenu/TitleButton", "wait 1.7");
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J30_inventory_examples()
	{
		Run("load Inventory", "frames 2");
		InvEquipment equipment = Get<InvEquipment>("Character");
		// The character has no EquipItems component, yet it starts with a sword, shield, armour
		// and boots, and the weapon label shows the sword.
		Assert.Null(equipment.GetComponent<EquipItems>());
		Assert.Equal(new[] { "Sword", "Round Shield", "Leather Armor", "Boots" }, new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield,
			InvBaseItem.Slot.Body, InvBaseItem.Slot.Boots }.Select(s => equipment.GetItem(s).baseItem.name));
		Assert.EndsWith("Sword", Text("UI/Equipment/Weapon/Label"));
		InvBaseItem.Slot[] slots = (InvBaseItem.Slot[])Enum.GetValues(typeof(InvBaseItem.Slot));
		// The equipped items are stored by slot value, with None left empty, so that the random
		// button can be shown to change at least one slot.
		InvGameItem[] before = slots.Select(s => s == InvBaseItem.Slot.None ? null : equipment.GetItem(s)).ToArray();
		Run("click UI/RandomButton");
		Assert.Contains(slots, s => s != InvBaseItem.Slot.None && equipment.GetItem(s) != before[(int)s]);
		InvGameItem weapon = equipment.GetItem(InvBaseItem.Slot.Weapon);
		// Taking the axe from the first storage slot and clicking the weapon slot equips it, and
		// the old weapon becomes the held item.
		Run("click UI/Storage/Slot0", "click UI/Equipment/Weapon", "frames 1");
		Assert.Equal("Axe", equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
		Assert.Same(weapon, UIItemSlot.heldItem);
		Assert.EndsWith("Axe", Text("UI/Equipment/Weapon/Label"));
	}

	[Fact]
	public void J32_motion_helpers()
	{
		Title();
		Transform title = GameObject.Find("TitleSteward").transform;
		// The title steward's pulse starts below full scale and has grown after twenty frames.
		float shrunk = title.localScale.x;
		Run("frames 20");
		Assert.True(shrunk < 1f && title.localScale.x > shrunk); // the pulse starts small and grows
		Run("click UI Root/Menu/StartButton", "wait 3");
		Round(3);
		// The sky scrolls at 0.1 texture units per second and wraps every ten seconds.
		Assert.Equal(Mathf.Repeat(Time.time * 0.1f, 1f), Get<MeshRenderer>("Sky").sharedMaterial.mainTextureOffset.y, 4);
		PositionCamera pos = Get<PositionCamera>("PositionCamera");
		Vector3 cam = GameObject.Find("MainCamera").transform.position;
		// PositionCamera follows the main camera, so the screen centre (240, 400) maps to the
		// camera's x and y.
		Assert.Equal(cam, pos.transform.position);
		Vector3 centre = pos.GetWorldPos(new Vector3(240, 400, 0));
		Assert.Equal(new Vector2(cam.x, cam.y), new Vector2(centre.x, centre.y));
		GameObject flyer = (GameObject)UnityEngine.Object.Instantiate(Get<Steward>("Steward").Steward_prefab);
		// A steward copy set to status 1 moves right within five frames and is destroyed within
		// the longer limit.
		flyer.SendMessage("SetStatus", 1);
		float x = flyer.transform.position.x;
		Run("frames 5");
		Assert.True(flyer.transform.position.x > x);
		Assert.True(Until(() => flyer == null, 10)); // falls away and is removed
	}
}
