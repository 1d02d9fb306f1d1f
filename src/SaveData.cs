/*
 * The system save data (best score, ranking name, sound switch...) and the game's own custom data,
 * kept as XML in PlayerPrefs under keys that start with Property.SaveVersion().
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public static class SaveData
{
	//過去の自分の最高記録
	public enum TRACK_RECORD
	{
		NONE = 0,
		RANK_01, RANK_02, RANK_03, RANK_04, RANK_05,
		RANK_06, RANK_07, RANK_08, RANK_09, RANK_10,
		MAX_NUM,
	}
	
	[System.Serializable]
	public class SystemData
	{
		public int			CurrentRankingPoint;	//自己ベスト
		public string		UserName;				//ランキング登録名
		public bool			RegisterFlag;			//ランキング登録を案内したか
		public bool			BGEnabled = true;		//BGM
		public bool			SEEnabled = true;		//SE
		public TRACK_RECORD	TrackRecord;
	}
	
	public static SystemData SystemSaveData = new SystemData();
	
	public static void Save()
	{
		Save<SystemData>(SystemSaveData);
	}
	
	public static void Load()
	{
		SystemData data = Load<SystemData>();
		SystemSaveData = data != null ? data : new SystemData();
	}
	
	public static void Save<T>(T data)
	{
		StringWriter writer = new StringWriter();
		new XmlSerializer(typeof(T)).Serialize(writer, data);
		PlayerPrefs.SetString(Key<T>(), writer.ToString());
		PlayerPrefs.Save();
	}
	
	public static T Load<T>() where T : class
	{
		string xml = PlayerPrefs.GetString(Key<T>(), string.Empty);
		if( string.IsNullOrEmpty(xml) )
		{
			return null;
		}
		return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
	}
	
	private static string Key<T>()
	{
		return Property.SaveVersion() + typeof(T).Name;
	}
}
