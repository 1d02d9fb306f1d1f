/*
 * Talks to the ranking API: sendData sends the player's name and best score, getData fetches the
 * player's row, the weekly, top 100 and around-me lists and the total, then fills the ranking
 * screen. Requests are WWW GETs to Property.ApiUrl + "ranking/..." answered in JSON; a failed
 * request leaves the screen as it is.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class RankingController : MonoBehaviour
{
	public const int ERROR_SCORE = -1;
	
	public void sendData()
	{
		if( string.IsNullOrEmpty(SaveData.SystemSaveData.UserName) )
		{
			return;
		}
		StartCoroutine(requestSend(SaveData.SystemSaveData.UserName, SaveData.SystemSaveData.CurrentRankingPoint));
	}
	
	public void getData()
	{
		StartCoroutine(requestGet(SaveData.SystemSaveData.UserName));
	}
	
	private IEnumerator requestSend(string name, int score)
	{
		WWW www = new WWW(Property.ApiUrl + "ranking/send?name=" + Uri.EscapeDataString(name) + "&score=" + score);
		yield return www;
		
		if( !String.IsNullOrEmpty(www.error) )
		{
			Debug.Log("ranking send error: " + www.error);
		}
		www.Dispose();
	}
	
	private IEnumerator requestGet(string name)
	{
		WWW www = new WWW(Property.ApiUrl + "ranking/get?name=" + Uri.EscapeDataString(name == null ? string.Empty : name));
		yield return www;
		
		IDictionary jsonData = null;
		if( String.IsNullOrEmpty(www.error) && !String.IsNullOrEmpty(www.text) )
		{
			jsonData = Json.Deserialize(www.text) as IDictionary;
		}
		www.Dispose();
		if( jsonData == null )
		{
			yield break;
		}
		
		RankingData myData = ToRankingData(jsonData["me"] as IDictionary);
		List<RankingData> weekly	= ToRankingList(jsonData["weekly"] as IList);
		List<RankingData> top		= ToRankingList(jsonData["top"] as IList);
		List<RankingData> around	= ToRankingList(jsonData["around"] as IList);
		int total = jsonData["total"] != null ? Convert.ToInt32(jsonData["total"]) : 0;
		
		App.UI.Ranking.UpdateRanking(ref myData, weekly, top, around, total);
	}
	
	private static List<RankingData> ToRankingList(IList list)
	{
		List<RankingData> result = new List<RankingData>();
		if( list != null )
		{
			foreach( object item in list )
			{
				result.Add(ToRankingData(item as IDictionary));
			}
		}
		return result;
	}
	
	private static RankingData ToRankingData(IDictionary item)
	{
		RankingData data = new RankingData();
		if( item != null )
		{
			data.rank			= item["rank"] != null ? Convert.ToInt32(item["rank"]) : 0;
			data.name			= Convert.ToString(item["name"]);
			data.score			= Convert.ToString(item["score"]);
			data.track_record	= Convert.ToString(item["track_record"]);
		}
		return data;
	}
}
