/*
 * One row of the ranking list. It shows a medal sprite for ranks 1 to 3 or a numbered label
 * otherwise, then the name and score, tinted for the player's own entry, and at most one track
 * record icon.
 */
using UnityEngine;

public class UIRankingPanel : MonoBehaviour{
	
	/// <summary>
	/// Size of m_TrackRecords; SetRankScore indexes it directly by the TRACK_RECORD value.
	/// </summary>
	private const int MAX_TRACK_RECORD_NUM = 11;
	
	[SerializeField]
	private UILabel	m_NameLabel;
	[SerializeField]
	private UILabel	m_ScoreLabel;
	
	[SerializeField]
	private GameObject	m_RankParentObject;
	[SerializeField]
	private UILabel	m_RankLabel;
	[SerializeField]
	private UISprite	m_TopRankSprite;
	[SerializeField]
	private UISprite	m_SecondRankSprite;
	[SerializeField]
	private UISprite	m_ThirdRankSprite;
	
	private UIDragPanelContents	m_DragPanelContents;
	
	[SerializeField]
	private	Color					m_MyScoreColor  = Color.white;
	
	[SerializeField]
	private UISprite[]				m_TrackRecords = new UISprite[MAX_TRACK_RECORD_NUM];
	

	
	void Awake()
	{
		//ドラッグパネルコンテンツ取得しておく
		m_DragPanelContents = gameObject.GetComponent<UIDragPanelContents>();
	}
	
	//名前と得点のラベルと記録の星をセットする
	public void SetRankScore(int rank, string name, string score, SaveData.TRACK_RECORD track_record = SaveData.TRACK_RECORD.NONE, bool mine = false)
	{
		//親階層非アクティブにする
		NGUITools.SetActiveChildren (m_RankParentObject, false);
		
		//ランク
		switch(rank)
		{
			// Everything under m_RankParentObject was hidden first, so exactly one of the three
			// sprites or the label ends up visible.
			case 1:
				NGUITools.SetActive(m_TopRankSprite.gameObject, true);
				break;
			case 2:
				NGUITools.SetActive(m_SecondRankSprite.gameObject, true);
				break;
			case 3:
				NGUITools.SetActive(m_ThirdRankSprite.gameObject, true);
				break;
			default:
				NGUITools.SetActive(m_RankLabel.gameObject, true);
				// Rank 0 and negative ranks also land here and are shown as text.
				m_RankLabel.text = rank.ToString() + App.UI.GetCommonMessage ( Message.Common_msg.RANKING_RANK );
				
				break;
		}
		
		//自分のデータの場合、色変えておく
		if (mine)
		{
			// Same colour tag as in UIRanking: white becomes "[FFFFFF]" and "[-]" closes it.
			string hex_red		= ((int)( m_MyScoreColor.r * 0xFF )).ToString("X2");
			string hex_green	= ((int)( m_MyScoreColor.g * 0xFF )).ToString("X2");
			string hex_blue		= ((int)( m_MyScoreColor.b * 0xFF )).ToString("X2");
			string hex_color	= "[" + hex_red + hex_green + hex_blue + "]";
			
			m_NameLabel.text	= hex_color + name + "[-]";
			m_ScoreLabel.text	= hex_color + score + "[-]";
		}
		else
		{
			m_NameLabel.text = name;
			m_ScoreLabel.text = score;
		}
		
		//過去の記録
		foreach( UISprite sprite in m_TrackRecords )
		{
			// All icons are hidden first, so a reused row does not keep the previous entry's icon.
			NGUITools.SetActive (sprite.gameObject, false);
		}

		if( track_record != SaveData.TRACK_RECORD.NONE )
		{
			NGUITools.SetActive (m_TrackRecords[(int)track_record].gameObject, true);
		}
	}
	
	/// <summary>
	/// Exposes the UIDragPanelContents found on this object in Awake.
	/// </summary>
	public UIDragPanelContents DragPanelContents { get { return m_DragPanelContents; } }
}
