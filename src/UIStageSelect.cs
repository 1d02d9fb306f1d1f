/*
 * Stage select screen whose handlers open a recommendation page, close back to the menu, and open
 * links sent from an embedded page. Network availability is checked before any recommendation page
 * is shown.
 */
using UnityEngine;

public class UIStageSelect : UIController
{
  public override void Open()
  {
    base.Open();
	
  }
  
  private void OnPushRecommend()
  {
    // Without a network, an error dialog appears and the method returns before OnButtonPush is
    // called.
    if (!Native.IsConnectedNetwork())
    {
      Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
                          App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE),
                          App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
      return;
    }
    
    OnButtonPush(delegate
    {
      
      // Two market kinds open a fixed link in the browser. Every other market opens the in-app
      // recommendation view and keeps ButtonLock set until OnCloseWebview clears it.
      if (GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.AU_ONE)
      {
        Application.OpenURL("http://ac.ebis.ne.jp/tr_set.php?argument=YOUR_EBIS_ARGUMENT&ai=YOUR_EBIS_AD_ID");
      }
      else if (GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.T_STORE)
      {
        Application.OpenURL("http://m.partner-store.example/");
      }
      else
      {
        ButtonLock = true;
        App.UI.RecommendApp.Open();
        App.UI.RecommendApp.SetCloseButtonEvent(gameObject, "OnCloseWebview");
      }
    });
  }

  private void OnCloseWebview()
  {
    App.UI.RecommendApp.Close();
    ButtonLock = false;
  }

  private void OnEvent(string message)
  {
    // Only messages containing http are opened; any other message is ignored.
    if (message.Contains("http")) 
    {
        Application.OpenURL(message);
    }
  }

  public override void Close()
  {
    base.Close();
  }

  private void OnPushStageSelect(GameObject button)
  {
  }

  private void OnPushNext(GameObject button)
  {
    OnPushMove(1);
  }

  private void OnPushPrev(GameObject button)
  {
    OnPushMove(-1);
  }

  private void OnPushMove(int delta)
  {
  }

  private void OnPushClose()
  {
    // Input lock
    OnButtonPush(delegate
    {
      // The lock is set again inside the callback and cleared only after the change to the menu
      // state and the fade-in call.
      ButtonLock = true;
      App.UI.FadeOut(delegate
      {
        App.State.Change(ApplicationManager.STATE.MENU);
        App.UI.FadeIn(null, 1.0f);
        ButtonLock = false;
      }, 1.0f);
    });
  }
}
