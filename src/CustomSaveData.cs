/*
 * Holds one save record (review prompt, tutorial flag, play count) and writes or reads it through
 * SaveData. Load keeps the current record when nothing is returned.
 */
using UnityEngine ;

public static class CustomSaveData
{
	 //プレイ回数の最大数
	public const int RESULT_COUNT_MAX = 2 ;
	
	public const int COIN_MAX = 9999 ;
	
	[System.Serializable]
	public class SaveField
	{
		public bool reviewFlag ;	//レビュー登録催促
		public bool tutorialFlag ;	//チュートリアル
		
		//プレイ回数
		public int  playGameCount ;
		
	}
	
	//データの内容
	public static SaveField save_field = new SaveField();
	
	/**
 * @brief セーブカスタム
 */
	public static bool Save()
	{	
		SaveData.Save(save_field);
		
		return true ;
		
	}
	
/**
 * @brief ロードカスタム
 */
	public static bool Load()
	{
		SaveField s = SaveData.Load<SaveField>();
		
		if(s != null)
		{
			save_field = s;
		}
		
		return true ;
		
	}
}
