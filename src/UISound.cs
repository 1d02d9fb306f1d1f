/*
 * Sound settings popup with one on/off switch that controls background music and sound effects
 * together. Open reloads save data and redraws the switch; OnPushSound flips the setting, redraws
 * and saves it. AdjustForUI animates the label colors, the background tint and the knob position
 * from BGEnabled, so the popup always reflects save data rather than state of its own.
 */
using System;
using UnityEngine;

public class UISound : UIController
{ 
  [SerializeField]
  private GameObject m_ScaleObject;
  [SerializeField]
  private UILabel m_LabelOn;
  [SerializeField]
  private UILabel m_LabelOff;
  [SerializeField]
  private Color m_OnColor;
  [SerializeField]
  private Color m_OffColor;
  [SerializeField]
  private Color m_OnBgColor;
  [SerializeField]
  private Color m_OffBgColor;
  [SerializeField]
  private UISprite m_BackgroundSprite;
  [SerializeField]
  private UISprite m_Switch;

  /// <summary>
  /// Half the knob's travel, read once from its starting x; zero means it has not been measured
  /// yet.
  /// </summary>
  private float m_SwitchWidthHalf;
  
  private void Start()
  {
  }

  public override void Open()
  {
    base.Open();
    // Reloads before drawing so the switch shows the stored setting rather than values held in
    // memory.
    SaveData.Load();
    AdjustForUI();
	
    m_ScaleObject.transform.localScale = new Vector3(0.1f,0.1f,1.0f);
    iTween.ScaleTo(this.m_ScaleObject, iTween.Hash(
                                                            "x", 1.0f,
                                                             "y", 1.0f,
                                                             "time", 0.3f,
                                                             "islocal",true));
  }
  
  public override void Close()
  {
    base.Close();
    ButtonLock = false;
  }
  
  private void OnClose()
  {
    Close();
  }
  
  private void OnPushSound()
  {
    // Flipping BGEnabled decides the new state; SEEnabled is then forced to match, so after any
    // press the two never differ.
    SaveData.SystemSaveData.BGEnabled = !SaveData.SystemSaveData.BGEnabled;
    if (!SaveData.SystemSaveData.BGEnabled)
    {
      SaveData.SystemSaveData.BGEnabled = false;
      SaveData.SystemSaveData.SEEnabled = false;
      
      
    }
    else
    {
      string key = App.GameControl.MenuBGM_Key;
      if (!String.IsNullOrEmpty(key))
      {
        
      }
	    
      SaveData.SystemSaveData.BGEnabled = true;
      SaveData.SystemSaveData.SEEnabled = true;
    }
    // Redraws before saving; both use the flag that was just set.
    AdjustForUI();
    SaveData.Save();
  }

  private void AdjustForUI()
  {
    bool flag = SaveData.SystemSaveData.BGEnabled;
    // If the knob's scene position is x 0, this stays 0 and is re-read on each call. With a knob
    // starting at x -40, the knob moves between -40 for on and 40 for off.
    if (m_SwitchWidthHalf == 0f)
      m_SwitchWidthHalf = Mathf.Abs(m_Switch.transform.localPosition.x);
    if (flag)
    {
      // Fades the on label in from clear and the off label out to clear, over 0.1 seconds.
      iTween.ValueTo(m_LabelOn.gameObject, iTween.Hash
                    ("from", Color.clear, 
                     "to", m_OnColor, 
                     "time", 0.1f, 
                     "onupdate", (System.Action<Color>)delegate(Color c) 
                     { 
      					m_LabelOn.color = c;
                     }));
      iTween.ValueTo(m_LabelOff.gameObject, iTween.Hash
                    ("from", m_OffColor, 
                     "to", Color.clear, 
                     "time", 0.1f, 
                     "onupdate", (System.Action<Color>)delegate(Color c) 
                     { 
      					m_LabelOff.color = c;
                     }));
      // The background fades from its current color, so a press during a running tween does not
      // make it jump.
      iTween.ValueTo(m_BackgroundSprite.gameObject, iTween.Hash
                    ("from", m_BackgroundSprite.color, 
                     "to", m_OnBgColor, 
                     "time", 0.2f, 
                     "onupdate", (System.Action<Color>)delegate(Color c) 
                     { 
                     	m_BackgroundSprite.color = c;
                     }));
      iTween.MoveTo(m_Switch.gameObject, iTween.Hash ("position", new Vector3(-m_SwitchWidthHalf, 0, -1), "time", 0.2f, "islocal", true));
    }
    else
    {
      // Off state: the on label fades out, the off label fades in, and the knob moves to plus half
      // width.
      iTween.ValueTo(m_LabelOn.gameObject, iTween.Hash
                    ("from", m_OnColor, 
                     "to", Color.clear, 
                     "time", 0.1f, 
                     "onupdate", (System.Action<Color>)delegate(Color c) 
                     { 
                     	m_LabelOn.color = c;
                     }));
      iTween.ValueTo(m_LabelOff.gameObject, iTween.Hash
                    ("from", Color.clear, 
                     "to", m_OffColor, 
                     "time", 0.1f, 
                     "onupdate", (System.Action<Color>)delegate(Color c) 
                     { 
                     	m_LabelOff.color = c;
                     }));
      iTween.ValueTo(m_BackgroundSprite.gameObject, iTween.Hash
                    ("from", m_BackgroundSprite.color, 
                     "to", m_OffBgColor, 
                     "time", 0.2f, 
                     "onupdate", (System.Action<Color>)delegate(Color c) 
                     { 
                    	m_BackgroundSprite.color = c;
                     }));
      iTween.MoveTo(this.m_Switch.gameObject, iTween.Hash ("position", new Vector3(this.m_SwitchWidthHalf, 0, -1), "time", 0.2f, "islocal", true));
    }
  }
}
