/*
 * Fetches a JSON list of recommended apps when the pause screen starts and stores each entry in
 * AdList. It shows one icon and title at a time, inside a panel that stays disabled until the
 * response holds an "ads" entry. Start finds the child objects and launches requestJSON, which
 * fills AdList and downloads only the first icon through requestImage. Next and previous move
 * m_Index around the list and load that entry's icon, and pressing the ad opens the URL of the
 * entry at m_Index.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class UIPauseAds : MonoBehaviour {
	private static readonly string ICON_PREFIX = "AdsIcon_";
	private string m_url;					// JSON URL
	/// <summary>
	/// Set once a non-empty response arrives; Start returns at once when it is already true.
	/// </summary>
	private bool m_requested;				// connected

	private int m_Index;
	private Transform m_SpriteBg;
	private UITexture m_AdTexture;
	private TextMesh m_Text;
	private UIPanel m_Panel;

	public UILabel m_InstallLabel = null;

	[System.Serializable]
	public class AdModel{
		public string title;
		public string icon;
		public string url;
	}
	public List<AdModel> AdList = new List<AdModel>();

	private void Start() {
		if (m_requested) {
			return;
		}

		m_SpriteBg	= transform.FindChild("Sprite (BackGround)");
		m_AdTexture = transform.FindChild("AdSprite").GetComponent<UITexture>();
		m_Text		= transform.FindChild("Text").GetComponent<TextMesh>();
		// The icon and title stay hidden until requestImage receives a usable texture.
		m_AdTexture.gameObject.SetActive(false);
		m_Text.gameObject.SetActive(false);
		m_Panel		= GetComponent<UIPanel>();
		m_Panel.enabled = false;

		StartCoroutine(requestJSON());
		
		if (m_InstallLabel != null) {
			m_InstallLabel.text = App.UI.GetGameMessage(Message.Game_msg.HINT_INSTALL_PAUSE);
		}

	}

	private System.Collections.IEnumerator requestJSON() {

		m_url = Property.ApiUrl + "ads/recommendations?"
		      + "lang=" + ApplicationManager.CurrentLangQuery
		      + "&app=" + Property.BundleIdentifier
		      + "&window=" +"landscape"
		      + "&market=" + GameControllerBase.MarketName()
		      + "&type=interstitial";


		WWW www = new WWW(m_url);
		yield return www;
		
		if (!System.String.IsNullOrEmpty(www.text)) {
			m_requested = true;
			IDictionary jsonData = (IDictionary)Json.Deserialize(www.text);

			if (jsonData != null && jsonData["ads"] != null) {
				m_Panel.enabled = true;
				// Only the first entry triggers a download here; the other icons are fetched when
				// the player pages to them.
				int index = 0;
				IList ads = (IList)jsonData["ads"];
				foreach (IDictionary ad in ads) {
					AdModel item = new AdModel();
					item.icon = (string)ad["icon"];
					item.url	= (string)ad["url"];
					item.title	= (string)ad["title"];
					AdList.Add(item);
					if (index == 0) {
						StartCoroutine(requestImage(0));
					}
					index++;
				}
			}
		}
		
		// A request error disables the panel even if it was enabled above.
		if (!System.String.IsNullOrEmpty (www.error)) {
			m_Panel.enabled = false;
		}
	}
	private System.Collections.IEnumerator requestImage(int index) {
		WWW www = new WWW(AdList[index].icon);
		yield return www;
		Texture2D tex = www.texture;
		// An 8x8 texture counts as the not-found image: it is dropped and whatever icon is already
		// on screen stays.
		if (tex != null) {

			// NotFoundimage
			if (tex.width == 8 && tex.height == 8) {
				www.Dispose();
				yield break;
			}

			m_AdTexture.gameObject.SetActive(true);
			m_Text.gameObject.SetActive(true);
			m_AdTexture.mainTexture = tex;

			// The widget is scaled to half the texture size, so a 256x128 icon is shown at 128x64.
			m_AdTexture.transform.localScale = new Vector3(tex.width * 0.5f, tex.height * 0.5f, 1);
			m_Text.text = AdList[index].title;
		}
		www.Dispose();
	}


	/// <summary>
	/// Steps m_Index by the given amount and wraps at both ends, then loads that entry's icon. With
	/// three ads, 2 + 1 becomes 0 and 0 - 1 becomes 2.
	/// </summary>
	public void OnAddButtonIndex(int index) {
		m_Index += index;
		if (m_Index < 0) {
			m_Index = AdList.Count - 1;
		}else if (m_Index >= AdList.Count) {
			m_Index = 0;
		}
		StartCoroutine(requestImage(m_Index));
	}

	public void OnPushNext() {
		OnAddButtonIndex(1);
	}
	public void OnPushPrev() {
		OnAddButtonIndex(-1);
	}

	public void OnAdButtonPressed(GameObject Icon)
	{
		// Opens the ad last paged to, because it reads m_Index, and records a page view under that
		// ad's title.
		Application.OpenURL(AdList[m_Index].url);
		Native.TrackPageView("/pause_ad/" + AdList[m_Index].title);
	}
	
}
