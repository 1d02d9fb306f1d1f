/*
 * Ranking screen with weekly, top-100 and own-ranking tabs that all share one pool of 100 row
 * panels. Start builds the rows from a prefab, remembers the scroll panel's starting position and
 * hides every row. OnEnter fades in and then asks App.Ranking for data. UpdateRanking stores the
 * lists, fills in the player's name, rank, best score and record icon, and shows the weekly list.
 * Each tab handler resets the scroll position and refills the same rows from another list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRanking : UIController {

	/// <summary>
	/// Fixed number of row panels; a longer list shows only its first 100 entries.
	/// </summary>
	private const int	RANKING_LIST_NUM = 100;
	
	//ドラッグパネル
	private float				m_OriginalClippingCenter_y;
	/// <summary>
	/// Starting scroll values captured in Start, so that ResetRankingDisp can put a new list back
	/// at the top.
	/// </summary>
	private float				m_OriginalLocalPosition_y;
	private UIDraggablePanel	m_DraggablePanel;
	
	//ランキング情報
	private RankingData						m_MyRankingData;
	private List<RankingData>				m_WeeklyRankingList;
	private List<RankingData>				m_Top100RankingList;
	private List<RankingData>				m_MyRankingList;
	
	[SerializeField]
	private GameObject	m_RankingPanel_Prefab;		//ランキング情報
	
	[SerializeField]
	private UILabel	m_MyNameLabel;
	[SerializeField]
	private UILabel	m_MyRankLabel;
	[SerializeField]
	private UILabel	m_MyHighScoreLabel;
	
	[SerializeField]
	private UIRankingTabButton	m_TopLankerButton;
	[SerializeField]
	private UIRankingTabButton	m_WeeklyButton;
	[SerializeField]
	private UIRankingTabButton	m_MyRankingButton;
	
	private UIGrid				m_UIGrid;
	private UIRankingPanel[]	m_RankingPanelList = new UIRankingPanel [RANKING_LIST_NUM];
	
	[SerializeField]
	private Color	m_MyScoreColor  = Color.white;

	/// <summary>
	/// One icon per track record value, indexed by the enum value itself.
	/// </summary>
	private GameObject[] m_MyTrackRecords = new GameObject[(int)SaveData.TRACK_RECORD.MAX_NUM];


	//----------------------------------------
	//	開く
	//----------------------------------------
	protected override void OnEnter()
	{
		//最初のモードはWEEKLYで
		m_WeeklyButton.SetActiveButton(true);
		// The weekly tab is selected to match UpdateRanking, which shows the weekly list first.
		m_MyRankingButton.SetActiveButton(false);
		m_TopLankerButton.SetActiveButton(false);
		
		App.UI.FadeIn( OnCompleteFade );
	}
	
	private void OnCompleteFade()
	{
		// The ranking request starts only after the fade-in finishes.
		App.Ranking.getData();
	}
	
	void Start() {
		
		//プレハブからランキングパネル生成して、リストに１００個ぶん揃える
		Transform gridTransform = this.transform.FindChild ("DraggablePanel/Grid");
		if( gridTransform != null )
		{
			for(int i=0; i<RANKING_LIST_NUM; ++i)
			{
				GameObject new_item = NGUITools.AddChild( gridTransform.gameObject, m_RankingPanel_Prefab );
				if( new_item != null )
				{
					new_item.name = "Item_" + i.ToString("D2");
					UIRankingPanel script = new_item.GetComponent<UIRankingPanel>();
					m_RankingPanelList[i] = script;
				}
			}
			
			//ドラッグパネル
			Transform t = this.transform.FindChild ("DraggablePanel");
			if (t != null) {
				m_DraggablePanel = t.gameObject.GetComponent<UIDraggablePanel> ();
				if (m_DraggablePanel != null) {
					
					m_OriginalClippingCenter_y = m_DraggablePanel.panel.clipRange.y;
					m_OriginalLocalPosition_y	 = m_DraggablePanel.transform.localPosition.y;
					
					if (m_DraggablePanel.verticalScrollBar != null && m_DraggablePanel.horizontalScrollBar != null) {
						m_DraggablePanel.UpdateScrollbars(true);
						m_DraggablePanel.verticalScrollBar.scrollValue = 0;
					}
				}
			}
			
			//リポジション
			m_UIGrid = gridTransform.gameObject.GetComponent<UIGrid>();
			if( m_UIGrid != null )
			{
				m_UIGrid.Reposition();
			}
			
			foreach(UIRankingPanel panel in m_RankingPanelList)
			{
				// Every row starts hidden and static; ChangeRankingMode activates as many rows as
				// the list needs.
				panel.gameObject.isStatic = true;
				NGUITools.SetActive(panel.gameObject, false);
			}
		}

		//過去の自分の最高記録
		Transform iconTransform = transform.FindChild ("Panel Middle/Icon");
		if (iconTransform != null) {
			for(int i=0; i<(int)SaveData.TRACK_RECORD.MAX_NUM; ++i)
			{
				// Icons are looked up as rank_00, rank_01 and so on, so the index matches the
				// TRACK_RECORD value.
				m_MyTrackRecords[i] = iconTransform.FindChild("Sprite (rank_" + i.ToString("D2") + ")").gameObject;
				if( m_MyTrackRecords[i] != null )
				{
					NGUITools.SetActive( m_MyTrackRecords[i], false );
				}
			}
		}
		
	}
	
	
	//----------------------------------------
	//	閉じる
	//----------------------------------------
	private void OnPushClose()
	{
		OnButtonPush( delegate() {
			App.UI.FadeOut( delegate() {
				
				GameController.STATE currentState = App.GameControl.GetCurrentStateNo();
				// Returns to the menu when the game controller is in WAIT and to the game
				// otherwise, then fades in and resets the button lock once the fade completes.
				if( currentState == GameController.STATE.WAIT ) {
					App.State.Change(ApplicationManager.STATE.MENU);
				} else {
					App.State.Change(ApplicationManager.STATE.GAME);
				}
				
				Close();
				
				// ゲームに戻ってくる
				App.UI.FadeIn(() => {
					ButtonLock = false;
				});
			});
		});
	}
	
	
	//========================================
	//	カスタム関数
	//========================================
	public void UpdateRanking( ref RankingData my_rank_data, List<RankingData> weekly_list, List<RankingData> top_100_list, List<RankingData> my_list, int total_count )
	{
		m_MyRankingData			= my_rank_data;
		m_WeeklyRankingList		= weekly_list;
		m_Top100RankingList 	= top_100_list;
		m_MyRankingList			= my_list;
		
		//カラー
		string hex_red		= ((int)( m_MyScoreColor.r * 0xFF )).ToString("X2");
		// Builds an NGUI colour tag from m_MyScoreColor: each channel is multiplied by 255,
		// truncated and written as two hex digits, so (1, 0.5, 0) gives "[FF7F00]". The "[-]"
		// appended later ends the colour.
		string hex_green	= ((int)( m_MyScoreColor.g * 0xFF )).ToString("X2");
		string hex_blue		= ((int)( m_MyScoreColor.b * 0xFF )).ToString("X2");
		string hex_color	= "[" + hex_red + hex_green + hex_blue + "]";
		
		//ユーザ名
		m_MyNameLabel.text = App.UI.GetCommonMessage( Message.Common_msg.NAME ) + hex_color + SaveData.SystemSaveData.UserName + "[-]";
		
		//ランキング
		if (my_rank_data.rank > 0 && 10000 > my_rank_data.rank)
		{
			// Ranks 1 to 9999 are shown as a number; 0, negatives and 10000 or more show the
			// out-of-rank text.
			m_MyRankLabel.text = App.UI.GetCommonMessage( Message.Common_msg.RANK ) + " " + hex_color + my_rank_data.rank.ToString() + App.UI.GetCommonMessage ( Message.Common_msg.RANKING_RANK ) + "[-]";
		}
		else
		{
			m_MyRankLabel.text = hex_color + App.UI.GetCommonMessage ( Message.Common_msg.RANKING_OUT_OF_RANK ) + "[-]";
		}
		
		// ベストスコア
		Debug.Log( App.UI.GetCommonMessage( Message.Common_msg.RESULT_UNIT ) );
		m_MyHighScoreLabel.text = App.UI.GetCommonMessage( Message.Common_msg.BEST_SCORE ) + " " + hex_color + App.GameControl.RankingHighScore + App.UI.GetCommonMessage( Message.Common_msg.RESULT_UNIT ) + "[-]";
		
		//過去の自分の最高記録
		if( SaveData.SystemSaveData.TrackRecord > SaveData.TRACK_RECORD.NONE &&
			SaveData.SystemSaveData.TrackRecord < SaveData.TRACK_RECORD.MAX_NUM &&
			m_MyTrackRecords[(int)SaveData.SystemSaveData.TrackRecord] != null )
		{
			// Only values strictly between NONE and MAX_NUM light an icon.
			NGUITools.SetActive( m_MyTrackRecords[(int)SaveData.SystemSaveData.TrackRecord], true );
		}
		
		// WEEKLY仕様
		ChangeRankingMode( weekly_list );
	}
	
	private void ChangeRankingMode( List<RankingData> list )
	{
		// A null list leaves the rows as they are.
		if( list == null ) {
			return;
		}
		
		for(int i=0; i<RANKING_LIST_NUM; ++i)
		{
			m_RankingPanelList[i].gameObject.isStatic = false;
			
			// Rows past the end of the list are hidden, so a list of 30 entries shows rows 0 to
			// 29.
			if( list.Count <= i )
			{
				NGUITools.SetActive (m_RankingPanelList[i].gameObject, false );
			}
			else
			{
				NGUITools.SetActive (m_RankingPanelList[i].gameObject, true );
				
				SaveData.TRACK_RECORD trackRecord = SaveData.TRACK_RECORD.NONE;
				int trackRecordNo = 0;
				// A track record that does not parse as an integer stays NONE, so that row shows
				// no record icon.
				if (int.TryParse(list [i].track_record, out trackRecordNo)) {
					trackRecord = (SaveData.TRACK_RECORD)trackRecordNo;
				}

				//自分の得点と同じかどうかは得点とユーザー名で判断
				bool mine = list[i].name == m_MyRankingData.name && list[i].score == m_MyRankingData.score;
				m_RankingPanelList[i].SetRankScore( list[i].rank, list[i].name, list[i].score, trackRecord, mine );
			}
		}
		
		// isStatic stays cleared while the rows are filled and the grid repositioned, and every
		// row is marked static again afterwards.
		m_UIGrid.Reposition();
		
		//static戻す
		for(int i=0; i<RANKING_LIST_NUM; ++i)
		{
			m_RankingPanelList[i].gameObject.isStatic = true;
		}
	}
	
	
	private void ResetRankingDisp()
	{
		m_WeeklyButton.SetActiveButton(false);
		m_MyRankingButton.SetActiveButton(false);
		m_TopLankerButton.SetActiveButton(false);
		
		// Restores the y position and clip centre captured in Start, keeping x and the clip size.
		m_DraggablePanel.transform.localPosition 	= new Vector3( m_DraggablePanel.transform.localPosition.x, m_OriginalLocalPosition_y, m_DraggablePanel.transform.localPosition.z );
		m_DraggablePanel.panel.clipRange 			= new Vector4( m_DraggablePanel.panel.clipRange.x, m_OriginalClippingCenter_y, m_DraggablePanel.panel.clipRange.z, m_DraggablePanel.panel.clipRange.w );
	}
	
	private void OnPushMyRanking()
	{
		ResetRankingDisp();
		
		m_MyRankingButton.SetActiveButton(true);
		ChangeRankingMode( m_MyRankingList );
	}
	
	private void OnPushWeeklyRanking()
	{
		ResetRankingDisp();
		
		m_WeeklyButton.SetActiveButton(true);
		ChangeRankingMode( m_WeeklyRankingList );
	}
	
	private void OnPushTopRankerRanking()
	{
		ResetRankingDisp();
		
		m_TopLankerButton.SetActiveButton(true);
		ChangeRankingMode( m_Top100RankingList );
	}
}
