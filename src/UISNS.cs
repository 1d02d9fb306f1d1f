/*
 * Share popup with one button per social service. Open scales the panel in and shows or hides
 * buttons according to installed apps and whether Google+ is enabled. Each share handler first
 * asks the game controller, through SendMessage, to build the text, choosing the result-screen
 * variant when ResultMode is set. It then reads the prepared message back from the controller and
 * posts it, so the request must precede the read. Google+ may need a sign-in first, whose outcome
 * arrives later through OnSuccessSigninGooglePlus or OnFailedSigninGooglePlus.
 */
using UnityEngine;

public class UISNS : UIController
{
  [SerializeField]
  private GameObject m_ScaleObject;
  [SerializeField]
  private GameObject m_TwitterButton;
  [SerializeField]
  private GameObject m_LineButton;
  [SerializeField]
  private GameObject m_FacebookButton;
  [SerializeField]
  private GameObject m_GooglePlusButton;
  [SerializeField]
  private GameObject m_WhatsAppButton;
  
  private bool m_ResultMode;

  private void Start()
  {
   
	GameControllerBase.FacebookInfo facebookInfo = App.GameControl.Facebook;
				
	// Sets the Facebook link title and link from game messages once at start; OnPushFacebook later
	// reads the description and picture from the same controller object.
	facebookInfo.LinkName = App.UI.GetGameMessage(Message.Game_msg.GAME_TITLE);
	facebookInfo.LinkURL = App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
  }
  
  public override void Open()
  {
    // Starts at 10% size and grows to full size over 0.3 seconds.
    this.m_ScaleObject.transform.localScale = new Vector3(0.1f,0.1f,1.0f);
    iTween.ScaleTo(this.m_ScaleObject, iTween.Hash(
                                                            "x", 1.0f,
                                                             "y", 1.0f,
                                                             "time", 0.3f,
                                                             "islocal",true));
    base.Open();
    CheckSNSButton();
  }
  
  public override void Close()
  {
    // Releasing the lock here lets the buttons accept input the next time the panel opens.
    ButtonLock = false;
    base.Close();
  }
  
  public bool ResultMode
  {
    get { return m_ResultMode; }
    set { m_ResultMode = value; }
  }

  private void CheckSNSButton()
  {
    bool spaceCheck = true;
    // The install checks run on every Open, so an app installed while the game runs shows up the
    // next time the panel opens.
    NGUITools.SetActive(m_LineButton, Native.checkInstallPackage("jp.naver.line.android"));
    NGUITools.SetActive(m_WhatsAppButton, Native.checkInstallPackage("com.whatsapp"));
	m_FacebookButton.SetActive(true);
	m_TwitterButton.SetActive(true);

	spaceCheck = Native.isEnableGooglePlus();
    NGUITools.SetActive(m_GooglePlusButton, spaceCheck);

    // The Line and WhatsApp buttons swap the same two slots: in Japanese, Line sits at x 0 and
    // WhatsApp at x 80; otherwise the positions are reversed.
    if (ApplicationManager.CurrentLanguage == ApplicationManager.LANGUAGE.JAPANESE)
    {
      m_LineButton.transform.localPosition = new Vector3(0, 0, 2);
      m_WhatsAppButton.transform.localPosition = new Vector3(80, 0, 2);
    }
    else
    {
      m_LineButton.transform.localPosition = new Vector3(80, 0, 2);
      m_WhatsAppButton.transform.localPosition = new Vector3(0, 0, 2);
    }
  }

  private void OnPushClose()
  {
    OnButtonPush(delegate
    {
      // The shrink tween calls Close on this object when it finishes, so the panel animates out
      // before it hides.
      iTween.ScaleTo(this.m_ScaleObject, iTween.Hash(
                                                              "x", 0.1f,
                                                              "y", 0.1f,
                                                              "time", 0.3f,
                                                              "islocal",true,
                                                              "oncomplete", "Close",
                                                              "oncompletetarget",this.gameObject));
    });
  }

  private void OnPushFacebook()
  {
    Native.SNSTrackPageView("/facebook");
    if (m_ResultMode)
    {
      App.GameControl.SendMessage("OnRequestCreateResultFacebookInfo");
    }
    else
    {
      App.GameControl.SendMessage("OnRequestCreateFacebookInfo");
    }

    GameControllerBase.FacebookInfo facebookInfo = App.GameControl.Facebook;
    Native.postFacebook(facebookInfo.LinkURL, facebookInfo.LinkName,
                        facebookInfo.Description, facebookInfo.PictureURL);
  }

  private void OnPushTwitter()
  {
    
    Native.SNSTrackPageView("/twitter");
    if (m_ResultMode)
    {
      App.GameControl.SendMessage("OnRequestCreateResultTwitterMessage");
    }
    else
    {
      App.GameControl.SendMessage("OnRequestCreateTwitterMessage");
    }

    OnButtonPush(delegate
    {
      App.UI.PostTwitter(App.GameControl.TwitterMessage, null);
    });
    // The lock is released straight after handing the post to OnButtonPush, so the button can be
    // pressed again.
    ButtonLock = false;
  }

  private void OnPushLine()
  {
    Native.SNSTrackPageView("/line");
    if (m_ResultMode)
    {
      App.GameControl.SendMessage("OnRequestCreateResultLineMessage");
    }
    else
    {
      App.GameControl.SendMessage("OnRequestCreateLineMessage");
    }
    
    OnButtonPush(delegate
    {
      App.UI.PostLine(App.GameControl.LineMessage, null);
    });
    ButtonLock = false;
  }

  private void OnPushGooglePlus()
  {
    // Copies the mode to the Google+ panel before either the sign-in path or the share path uses
    // it.
    App.UI.GooglePlus.ResultMode = m_ResultMode;
    if (!Native.isConnectedGooglePlus())
    {
      // When not connected, this only starts sign-in; opening or sharing resumes in
      // OnSuccessSigninGooglePlus.
      Native.signInGooglePlus();
    } 
    else
    {
      if (!m_ResultMode)
      {
        App.UI.GooglePlus.Open();
      }
      else
      {
        App.UI.GooglePlus.OnPushShare();
      }
    }
  }

  private void OnPushWhatsApp()
  {
    Native.SNSTrackPageView("/whatsapp");
    if (m_ResultMode)
    {
      App.GameControl.SendMessage("OnRequestCreateResultWhatsAppMessage");
    }
    else
    {
      App.GameControl.SendMessage("OnRequestCreateWhatsAppMessage");
    }

    OnButtonPush(delegate
    {
      App.UI.PostWhatsApp(App.GameControl.WhatsAppMessage, null);
    });
    ButtonLock = false;
  }

  private void OnFailedSigninGooglePlus()
  {
    ButtonLock = false;
  }

  private void OnSuccessSigninGooglePlus()
  {
    ButtonLock = false;
    if (!m_ResultMode)
    {
      App.UI.GooglePlus.Open();
    }
    else
    {
      App.UI.GooglePlus.OnPushShare();
    }
  }
}
