/*
 * A base class for 2D menu screens that turns the first touch or the mouse into press and release
 * events on EX2D_Button objects. Each Update calls OnUpdateMain, then calls CheckTouch and
 * OnUpdateSub only while ControllerEnabled is true. A press raycasts into GUILayerMask, enlarges
 * the hit button and notifies it; a release raycasts again and invokes the button only if it is
 * the one pressed. Open and Close move through the State values, and subclasses override the
 * virtual hooks for animation, strings and input.
 */
using UnityEngine;

public class EX2D_GUIController : MonoBehaviour {

	public Camera			GUICamera;						// the 2D main camera
	public LayerMask		GUILayerMask;					// the layer assigned to the cached objects
	
	//========================================================================================
	// Variables
	//========================================================================================
	public enum State{
		Idle,
		Opening,
		Opened,
		Closing,
		Closed
	};

	/// <summary>
	/// Starts Closed; Opening and Closing make IsMoving true, which blocks button callbacks on
	/// release.
	/// </summary>
	private State currentState = State.Closed;
	public State GetState(){ return currentState; }
		
	public bool ControllerEnabled;
	public bool BackKeyEnabled;

	public bool CurrentFlag;

	//dummy
	private GameObject dummyBackKeyButton;
	
	// Pressed button variables
	protected Object payloadObject;
	
	public Vector3  aInputPosition;
	protected Vector3  mBeginInputPosition;
	protected Vector3  mPrevInputPosition;
	protected string mBeginInputButton;
	protected EX2D_Button mPressedButton;
	/// <summary>
	/// A pressed button at scale (1,1,1) becomes (1.05,1.05,1). Release sets it to exactly (1,1,1),
	/// whatever its earlier scale, so scaled buttons should rest at unit scale.
	/// </summary>
	private static Vector3 mPressedScale = new Vector3(1.05f, 1.05f, 1f);
	
	//動作中かどうか調べる
	protected bool IsMoving(){	return (currentState == State.Opening || currentState == State.Closing);}

	// Handle touch and button press here
	private void Awake(){
		// Initialize runs from Awake, before any Start, so subclasses can set up there.
		Initialize();
	}

	void Start(){
		// Replaces any camera assigned in the inspector with the main camera.
		GUICamera = Camera.mainCamera;
		dummyBackKeyButton = new GameObject("ButtonBack");
		EX2D_Button tempButton = dummyBackKeyButton.AddComponent<EX2D_Button>();
		tempButton.CallBackClass = gameObject;
		dummyBackKeyButton.transform.parent = gameObject.transform;
	}
	
	void Update(){
		OnUpdateMain();
		
		// Update touches
		if(ControllerEnabled == false){
			return;
		}

		CheckTouch();

		// Controller enabled, update
		OnUpdateSub();

	}
	
	//タップ系を全てチェックする
	// TOUCH BAN または MOUSE BAN
	protected void CheckTouch(){
		
		// Current touch phase
		TouchPhase iCurrentPhase = TouchPhase.Stationary;
		
		// Get first touch phase
		if(Input.touchCount > 0) {

			// Only the first touch counts; Stationary and Canceled phases match no branch below.
			aInputPosition = Input.GetTouch(0).position;
			iCurrentPhase = Input.GetTouch(0).phase;

		}
		// Check mouse status
		else {
		
			// Mouse down gives Began and stores the position. A later frame at a different
			// position gives Moved, even with no button held, and release gives Ended, overriding
			// Moved. For example, a press at (100,200) followed by a frame at (105,200) gives
			// Moved and stores (105,200).
			if(Input.GetMouseButtonDown(0)){
				iCurrentPhase = TouchPhase.Began;
			
				mPrevInputPosition = Input.mousePosition;
			}
			
			if(mPrevInputPosition != Input.mousePosition){
				iCurrentPhase = TouchPhase.Moved;
			}
			
			if(Input.GetMouseButtonUp(0)){
				iCurrentPhase = TouchPhase.Ended;
			}
			aInputPosition = Input.mousePosition;
		}
		
		
		// Detect begin touch
		if(iCurrentPhase == TouchPhase.Began) {
			
			mBeginInputPosition = aInputPosition;
			// Cleared so a press that hits no button can never match a button on release.
			mBeginInputButton = string.Empty;
		
			// Find any game object NGUI
			Ray aRay = GUICamera.ScreenPointToRay(aInputPosition);
			RaycastHit aRayResult;
			
			if(Physics.Raycast(aRay,out aRayResult, 1000.0f, GUILayerMask.value)) {
				
				EX2D_Button aWidget = aRayResult.collider.gameObject.GetComponent<EX2D_Button>();
				
				if(aWidget != null ) {

					//ポーズ制御
					ActionHelper.onPause = true;
					
					// Re-Assign the begin button
					mBeginInputButton = aWidget.name;
					
					// Notify begin touch
					mPressedButton = aWidget;
					
					// Create click scale effect here
					if(aWidget.ButtonScaleEnable)
					{
						Vector3 temp = mPressedButton.gameObject.transform.localScale;
						mPressedButton.gameObject.transform.localScale = new Vector3(temp.x*mPressedScale.x,temp.y*mPressedScale.y,temp.z*mPressedScale.z);
					}
					
					// Notify button's class
					if(mPressedButton.CallBackClass != null &&
						mPressedButton.CallBackClass.name == gameObject.name){
						// Buttons are matched to this controller by GameObject name, not by
						// reference.
						mPressedButton.OnTouchBeganCallBack();
					}
				}
				
			}
			// Runs whether or not a button was hit; its result is ignored.
			OnTouchBegan();
			
		}
		// Detect dragging touch
		else if(iCurrentPhase == TouchPhase.Moved) {
			
			mPrevInputPosition = aInputPosition;
			OnTouchMoved();
			
		}
		// Detect ended touch
		else if(iCurrentPhase == TouchPhase.Ended) {
			
			// Should exec callback?
			bool bShouldExecCallback = OnTouchEnded();
			
			// A subclass can return false from OnTouchEnded to stop the callback, while the scale
			// is still reset.
			if(bShouldExecCallback){
				
				// Find any game object NGUI
				Ray aRay = GUICamera.ScreenPointToRay(aInputPosition);
				RaycastHit aRayResult;
				
				if(Physics.Raycast(aRay,out aRayResult, 1000.0f, GUILayerMask.value)) {
					
					EX2D_Button aWidget = aRayResult.collider.gameObject.GetComponent<EX2D_Button>();
					if(aWidget != null) {
						// The release must land on a button with the same name as the pressed one,
						// the controller must not be opening or closing, and the component must be
						// enabled.
						if(aWidget.name == mBeginInputButton) {
							if(aWidget.CallBackClass != null &&
								IsMoving() == false &&
								aWidget.enabled &&
								aWidget.CallBackClass.name == gameObject.name){
								aWidget.InvokeCallBack();
							}
						}
					}
				}
				
			}
			
			//Revert the scale
			if(mPressedButton != null && mPressedButton.ButtonScaleEnable){
			mPressedButton.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}
		
			mPressedButton = null;
		}
		
		// Allow touches and buttons to call back
		
		// Detect escape
		if(Input.GetKeyUp(KeyCode.Escape)){
			// Escape is read inside CheckTouch, so it works only while input is enabled.
			OnEscape();
		}
	}
	
	private void CheckTransition() {

		switch(currentState){
		case State.Opening:
			break;
		case State.Closing:
			break;
		}
		
	}
	
	//========================================================================================
	// Transition functions
	//========================================================================================
	public virtual void Open(string animationName){

		gameObject.SetActive(true);

		AssignLocalizedStrings();

		// "None" completes the open at once. Any other name only marks Opening and leaves
		// ControllerEnabled unchanged until a subclass calls OnOpened. animationName must not be
		// null.
		if(animationName.Equals("None")){		
			
			currentState = State.Opened;
			ControllerEnabled = true;
			
			OnOpened();
			return;
		}
		
		PlayOpenAnimation(animationName);
	
	}
	
	public virtual void Open(string animationName, Object payload){
		
		payloadObject = payload;
		Open(animationName);
		
	}
	
	public virtual void Close(string animationName){
	
		if(payloadObject != null){
			Destroy(payloadObject);
			payloadObject = null;
		}
		
		// "None" closes at once, and OnClosed already deactivates the object. Any other name
		// disables input immediately and waits for OnClosed.
		if(animationName.Equals("None")){		
			
			currentState = State.Closed;
			ControllerEnabled = false;
			
			OnClosed();
			gameObject.SetActive(false);
			return;
		}
		
		ControllerEnabled = false;
		PlayCloseAnimation(animationName);
	}
	
	
	//========================================================================================
	// Callback functions
	//========================================================================================
	protected virtual void AssignLocalizedStrings(){
	}
	
	/// <summary>
	/// Only records Opening; an override that plays an animation must end with OnOpened.
	/// </summary>
	protected virtual void PlayOpenAnimation(string animationName){
		currentState = State.Opening;
		
	}
	
	/// <summary>
	/// Likewise, an override must end with OnClosed, which deactivates the object.
	/// </summary>
	protected virtual void PlayCloseAnimation(string animationName){
	
		currentState = State.Closing;
	
	}
	//開く時のコールバック
	public virtual void OnOpened(){
		currentState = State.Opened;
		ControllerEnabled = true;
	}
	
	//閉じられた時のコールバック
	public virtual void OnClosed(){
		currentState = State.Closed;
		ControllerEnabled = false;
		gameObject.SetActive(false);
	}
	
	//ボタンが押された時
	public virtual void OnButtonPressed(EX2D_Button iButton){
	}
	
	//毎フレーム呼ばれるメインアップデート
	//これをオーバーライドして追加の処理を実装する
	protected virtual void OnUpdateMain(){
	}
	
	//ControllerEnabledがtrueの時のみ呼ばれるサブアップデート
	//これをオーバーライドして追加の処理を実装する
	protected virtual void OnUpdateSub(){
	}
	
	protected virtual bool OnTouchBegan(){
		return true;
	}
	
	protected virtual bool OnTouchMoved(){
		return true;
	}
	
	protected virtual bool OnTouchEnded(){
		return true;
	}
	
	public virtual void OnButtonTouched(EX2D_Button iButton){
	}
	
	//初期化
	public virtual void Initialize(){
	}
	
	public virtual void OnEscape(){
		if( ControllerEnabled && BackKeyEnabled ){
			GameController.GetInstance().ApplyPause();
		}
	}
}
