/*
 * Marks a 2D object as a button for EX2D_GUIController and routes its events. The controller
 * raycasts touches onto it, calling OnTouchBeganCallBack on press and InvokeCallBack on release.
 * The button then either calls delegates bound to the controller on CallBackClass or sends
 * MethodToInvoke as a message to that object.
 */
using UnityEngine;

public class EX2D_Button : MonoBehaviour {
    
    public GameObject	CallBackClass;			// Callback object
    public string		MethodToInvoke;			// Callback method when pressed

	private OnButtonPressedDelegate 	MethodDelegate;
	private OnButtonTouchedDelegate		OnTouchedDelegate;

	public Object PayloadObject;

	public string AliasName;
	
	/// <summary>
	/// Blocks all three callbacks, but the controller's press scaling checks only
	/// ButtonScaleEnable.
	/// </summary>
	public bool ButtonEnable = true;
	public bool ButtonScaleEnable = true;

	public bool UseClickSound;
	public string ClickSoundName;
	
	public int id;
	
	// Use this for initialization
	void Start () {
	
		// Delegates are bound only when the name is exactly empty, not null, and CallBackClass
		// must then carry an EX2D_GUIController.
		if( CallBackClass != null && MethodToInvoke == string.Empty ){
			MethodDelegate = new OnButtonPressedDelegate(CallBackClass.GetComponent<EX2D_GUIController>().OnButtonPressed);
			OnTouchedDelegate = new OnButtonTouchedDelegate(CallBackClass.GetComponent<EX2D_GUIController>().OnButtonTouched);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InvokeCallBack(){

		//SP
		if( ButtonEnable == false ){
			return;
		}
		
		if( UseClickSound && ClickSoundName != string.Empty ){
		}
	
		//associated with the EX2D_GUIController, should be created through the factory method
		if( MethodDelegate != null && (MethodToInvoke == string.Empty || MethodToInvoke == null) ){
			MethodDelegate(this);
		}else if( CallBackClass != null && MethodToInvoke != null && MethodToInvoke != string.Empty ){
			CallBackClass.SendMessage(MethodToInvoke, this, SendMessageOptions.DontRequireReceiver);
		}

	}
	
	public void OnTouchBeganCallBack(){

		//SP
		if( ButtonEnable == false ){
			return;
		}
		
		if( UseClickSound ){
		}
	
		//associated with the EX2D_GUIController, should be created through the factory method
		if( OnTouchedDelegate != null ){
			OnTouchedDelegate(this);
			return;
		}
	
	}

	public void OnTouchMoveCallBack(){

		//SP
		if( ButtonEnable == false ){
			return;
		}
		
		if( UseClickSound ){
		}
	
		//associated with the EX2D_GUIController, should be created through the factory method
		if( OnTouchedDelegate != null ){
			OnTouchedDelegate(this);
			return;
		}
	
	}
}
