/*
 * Fetches a list of recommended ads as JSON when Start runs, then downloads each ad's icon and
 * spawns a clickable button for it under this object. requestJSON fills m_urlList and m_titleList
 * in ad order and starts one requestImage coroutine per ad. Each coroutine receives the ad's
 * position as an index, which becomes part of the button's name. On a click, OnButtonPressed
 * parses that index back out of the name to look up the URL and title, so the list order and the
 * button names must stay in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class UIResultAds : MonoBehaviour
{
  private static readonly string ICON_PREFIX = "AdsIcon_";

  /// <summary>
  /// Upper bound on how many ads are read from the response; it also sets how widely the icons are
  /// spaced across the background.
  /// </summary>
  [SerializeField]
  private int m_ShowCount = 3;

  private string m_url;

  private bool m_requested;

  private List<string> m_urlList = new List<string>();

  private List<string> m_titleList = new List<string>();

  [SerializeField]
  private GameObject m_LinkButtonPrefab;

  [SerializeField]
  private Vector2 m_IconSize;

  private Transform m_SpriteBg;

  private Shader m_IconShader;

  // Use this for initialization
  private void Start()
  {
    if (this.m_requested)
    {
      return; 
    }
    // Must be found before any requestImage coroutine finishes, because icon positions are
    // computed from this sprite's local scale.
    this.m_SpriteBg = this.transform.FindChild("Sprite (BackGround)");
    this.m_IconShader = Shader.Find("Unlit/Transparent Colored");
    StartCoroutine(this.requestJSON());
  }

  private System.Collections.IEnumerator requestJSON()
  {
    this.m_url = Property.ApiUrl + "ads/recommendations?lang=" + ApplicationManager.CurrentLangQuery + "&app=" + Property.BundleIdentifier + "&market=" + GameControllerBase.MarketName(); 
    WWW www = new WWW(this.m_url);
    yield return www;
    // An empty body skips parsing entirely; the object is hidden afterwards only when the request
    // reports an error, not merely when the body is empty.
    if (!String.IsNullOrEmpty(www.text))
    {
      this.m_requested = true;
      IDictionary jsonData = (IDictionary)Json.Deserialize(www.text);
    
      if (jsonData != null && jsonData["ads"] != null)
      {
        int sheet_index = 0;
        
        IList ads = (IList)jsonData["ads"];
        // Each entry is expected to carry url, title and icon. The lists gain an entry even if
        // that icon later fails to load, so list indexes follow sheet_index rather than the number
        // of buttons actually shown.
        foreach (IDictionary item in ads)
        {
          this.m_urlList.Add((string)item["url"]);
          this.m_titleList.Add((string)item["title"]);
          StartCoroutine(this.requestImage((string)item["icon"], (string)item["title"], sheet_index, true));
          sheet_index++;

          // With m_ShowCount of 3 the loop stops after the third ad. A count of 0 or less never
          // matches, because sheet_index is already 1 here, so every ad is read.
          if (this.m_ShowCount == sheet_index)
          {
            break;
          }
        }
      }
    }

    if (!String.IsNullOrEmpty(www.error))
    {
      gameObject.SetActive(false);
    }
    www.Dispose();
  }

  private System.Collections.IEnumerator requestImage(string iconurl, string title, int index, bool isNew)
  {

    WWW www = new WWW(iconurl);
    yield return www;

    Texture2D tex = www.texture;
    if (tex != null)
    {
      // An 8x8 texture is dropped without a button, which leaves an empty slot at that index.
      if (tex.width == 8 && tex.height == 8)
      {
        www.Dispose();
        yield break;
      }

      GameObject button = Instantiate(this.m_LinkButtonPrefab)as GameObject;
      Transform trans = button.transform;
      trans.parent = this.transform;
      trans.name = UIResultAds.ICON_PREFIX + index;
      trans.localScale = this.m_IconSize;
      // Spreads icons evenly across the background's width. With a width of 600 and m_ShowCount of
      // 3, the step is 150, so indexes 0, 1 and 2 land at x = -150, 0 and 150; z of -1 places them
      // in front.
      trans.localPosition = new Vector3((this.m_SpriteBg.localScale.x * -0.5f) + (index + 1) * this.m_SpriteBg.localScale.x / (this.m_ShowCount + 1), 0, -1);
      

	  // Each icon gets its own new material, so one icon's texture is not shared with the others.
	  Material material = new Material(m_IconShader);
      material.mainTexture = tex;
      button.GetComponent<UITexture>().material = material;

      button.GetComponentInChildren<TextMesh>().text = title;
      
      // Scales the icon from m_IconSize to 5% larger over one second.
      TweenScale tweenScale = button.GetComponent<TweenScale>();
      tweenScale.duration = 1;
      tweenScale.from = this.m_IconSize;
      tweenScale.to = this.m_IconSize * 1.05f;
      tweenScale.Play(true);

      // Click messages are sent to this object; the function name the prefab already carries is
      // left unchanged.
      UIButtonMessage buttonMessage = button.GetComponent<UIButtonMessage>();
      if (buttonMessage != null)
      {
        buttonMessage.target = this.gameObject;
        buttonMessage.trigger = UIButtonMessage.Trigger.OnClick;
      }
    }
    www.Dispose();
  }

  public void OnButtonPressed(GameObject Icon)
  {
    // Strips the prefix from a name such as AdsIcon_2 to get 2, the index into both m_urlList and
    // m_titleList.
    int url_index = int.Parse(Icon.name.Replace(UIResultAds.ICON_PREFIX, string.Empty));
    Application.OpenURL(this.m_urlList[url_index]);
    Native.TrackPageView("/result_ad/" + this.m_titleList[url_index]);
  }
}
