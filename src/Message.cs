/*
 * The texts of the screens, one table per language (ApplicationManager.LANGUAGE order).
 */
public static class Message
{
	/// <summary>
	/// Each value is a column index into s_GameMessage, so an entry added here needs a string at
	/// the same position in every language row.
	/// </summary>
	public enum Game_msg
	{
		GAME_TITLE = 0,
		ANDROID_URL,
		COMMON_SNS_MSG,
		RESULT_SNS_00_MSG,
		SNS_HASH_TAG,
		HINT_INSTALL_PAUSE,
	}
	
	/// <summary>
	/// Indexes s_CommonMessage the same way.
	/// </summary>
	public enum Common_msg
	{
		LINE_FEED = 0,
		NAME,
		RANK,
		RANKING_RANK,
		RANKING_OUT_OF_RANK,
		BEST_SCORE,
		RESULT_UNIT,
		RANKING_NETWORK_ERROR_TITLE,
		RANKING_NETWORK_ERROR_MESSAGE,
		RANKING_USER_NAME_ERROR_BUTTONCAPTION,
	}
	
	/// <summary>
	/// Row order follows ApplicationManager.LANGUAGE: row 0 is Japanese, row 1 English. A language
	/// or message with no matching row or column makes Get throw IndexOutOfRangeException.
	/// </summary>
	private static readonly string[][] s_GameMessage = new string[][]
	{
		new string[] {
			"執事の塔",
			"https://play.google.com/store/apps/details?id=com.example.goprincess",
			"執事を呼んでお姫さまを向こうの塔へ渡そう！",
			"執事の塔でお姫さまを運んだよ！",
			"#執事の塔",
			"タップしてインストール",
		},
		new string[] {
			"Tower of Stewards",
			"https://play.google.com/store/apps/details?id=com.example.goprincess",
			"Call the stewards and help the princess cross to the next tower!",
			"I carried the princess across on a tower of stewards!",
			"#TowerOfStewards",
			"Tap to install",
		},
	};
	
	private static readonly string[][] s_CommonMessage = new string[][]
	{
		new string[] {
			"\n",
			"なまえ：",
			"順位",
			"位",
			"ランク外",
			"ベスト",
			"点",
			"通信エラー",
			"ネットワークに接続できません。通信環境を確認してください。",
			"OK",
		},
		new string[] {
			"\n",
			"Name: ",
			"Rank",
			"",
			"Out of rank",
			"Best",
			" pts",
			"Network error",
			"Cannot connect to the network. Please check your connection.",
			"OK",
		},
	};
	
	public static string Get(Game_msg msg, ApplicationManager.LANGUAGE lang)
	{
		// E.g. GAME_TITLE (0) in ENGLISH (1) reads row 1, column 0.
		return s_GameMessage[(int)lang][(int)msg];
	}
	
	public static string Get(Common_msg msg, ApplicationManager.LANGUAGE lang)
	{
		return s_CommonMessage[(int)lang][(int)msg];
	}
}
