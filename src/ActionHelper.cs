/*
 * Each frame clears the tap status and, on a left-button press, raycasts from the main camera
 * against GUILayerMask. If the ray hits nothing, or hits a collider with no EX2D_Button, the
 * status becomes "OnScreen". Status() returns that value, so a press on a button leaves it empty.
 */
using UnityEngine;

public class ActionHelper : MonoBehaviour
{
	private bool Tapped = false;
	private string CurrentStatus;
	private Vector3 TapPos;
	private Vector3 SubTapPos;
	private float TapTime = 0;

	private bool isPrincessTapped;
	private PositionCamera PositionCamera;
	private PositionCamera SubCamera;


	private Camera GUICamera;

	public LayerMask GUILayerMask;
	public static bool allowKick = false;
	private SoundManager SoundManager;

	void Start()
	{
		this.GUICamera = Camera.mainCamera;
		// Assigning the mask here overrides any value set in the inspector, so the public field
		// has no effect once Start has run.
		this.GUILayerMask = 1024;

		this.PositionCamera = GameObject.Find("PositionCamera").GetComponent<PositionCamera>();
		this.SoundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	void Update()
	{
		// Cleared every frame, so "OnScreen" stays set only during the frame in which the press
		// happened.
		CurrentStatus = string.Empty;

		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = GUICamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray.origin, ray.direction, out hit, 1000f, GUILayerMask))
			{

				EX2D_Button button = hit.collider.gameObject.GetComponent<EX2D_Button>();
				// A hit on a collider that carries an EX2D_Button leaves the status empty, so
				// button presses are not counted as screen taps.
				if (button == null) {
					CurrentStatus = "OnScreen";
				}
			}else{	//if this tap is not on 2dbutton, determine it as on an empty display
				CurrentStatus = "OnScreen";
			}
		}
	}
	public static bool onPause = false;
	public string Status()
	{
		return CurrentStatus;
	}
}
