/*
 * Base for retry-style menus. It maps named child buttons to handler names on this object and
 * supplies default fade transitions for title, stage select and retry. Each transition goes
 * through OnButtonPush and sends a request message to the game controller before fading out. In
 * the fade-out callback it sends the completion message, fades back in, closes the menu and clears
 * ButtonLock.
 */
using UnityEngine;

public class UIRetryMenuBase : UIController
{
  /// <summary>
  /// Immutable pair of a child path, relative to this transform, and the name of the handler method
  /// to call.
  /// </summary>
  protected struct ButtonCallbackInfo
  {
    private string m_ObjectName;
    private string m_FunctionName;
    
    public ButtonCallbackInfo(string obj_name, string func_name)
    {
      this.m_ObjectName = obj_name;
      this.m_FunctionName = func_name;
    }
    
    public string Object_Name
    {
      get { return this.m_ObjectName; }
    }
    
    public string Function_Name
    {
      get { return this.m_FunctionName; }
    }
  }

  protected void AttachEventToButtonMessage(ref ButtonCallbackInfo info)
  {
    AttachEventToButtonMessage(info.Object_Name, info.Function_Name);
  }

  /// <summary>
  /// Does nothing if the child or its UIButtonMessage is missing, so a wrong path only shows up as
  /// a button that does not respond.
  /// </summary>
  protected void AttachEventToButtonMessage(string button_name, string event_func_name)
  {
    Transform tra = transform;
    Transform button = tra.FindChild(button_name);
    if (button == null)
      return;
    
    UIButtonMessage btnMessage = button.gameObject.GetComponent<UIButtonMessage>();
    if (btnMessage == null)
      return;
    
    btnMessage.target = this.gameObject;
    btnMessage.functionName = event_func_name;
  }

  protected virtual void OnPushReturnTitle()
  {
    OnButtonPush(delegate
    {
      App.GameControl.SendMessage("OnRequestTitleFadeStart");
      App.UI.FadeOut(delegate
      {
        App.GameControl.SendMessage("OnCompleteTitleFadeOut");
        // Switches to the menu state before fading back in and closing.
        App.State.Change(ApplicationManager.STATE.MENU);
        App.UI.FadeIn(null, 1.0f);
        Close();
        ButtonLock = false;
      }, 1.0f);
    });
  }

  protected virtual void OnPushStageSelect()
  {
    OnButtonPush(delegate
    {
      App.GameControl.SendMessage("OnRequestStageSelectFadeStart");
      App.UI.FadeOut(delegate
      {
        App.GameControl.SendMessage("OnCompleteStageSelectFadeOut");
        App.UI.FadeIn(null, 1.0f);
        Close();
        ButtonLock = false;
      }, 1.0f);
    });
  }

  /// <summary>
  /// Variant that also switches to stage select and calls GameClear on the controller before fading
  /// back in.
  /// </summary>
  protected virtual void OnPushStageSelect2()
  {
    OnButtonPush(delegate
    {
      App.GameControl.SendMessage("OnRequestStageSelectFadeStart");
      App.UI.FadeOut(delegate
      {
        App.GameControl.SendMessage("OnCompleteStageSelectFadeOut");
        App.State.Change(ApplicationManager.STATE.STAGESELECT);
	    GameController.GetInstance().GameClear();
        App.UI.FadeIn(null, 1.0f);
        Close();
        ButtonLock = false;
      }, 1.0f);
    });
  }

  protected virtual void OnPushRetry()
  {
    OnButtonPush(delegate
    {
      App.GameControl.SendMessage("OnRequestRetryFadeStart");
      App.UI.FadeOut(delegate
      {
        App.GameControl.SendMessage("OnCompleteRetryFadeOut");
        App.UI.FadeIn(delegate
        {
          App.GameControl.SendMessage("OnCompleteRetryFadeIn");
        }, 1.0f);
        Close();
        ButtonLock = false;
      }, 1.0f);
    });
  }
}
