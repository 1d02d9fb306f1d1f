/*
 * Shrinks a timer gauge and recolors its content while the Timer is in "Wait". The bar is green at
 * 2 seconds or more, gains red between 1 and 2, and loses green below 1; its y scale follows half
 * the time left. On the first "Wait" frame it sizes the frame to the starting time, and an empty
 * gauge stops the Princess kick and forces "TimeOver". Outside "Wait" it rearms that sizing and
 * reactivates the gauge objects.
 */
using UnityEngine;

public class TimerGause : MonoBehaviour {

	Vector3 InitialGaugeScale;
	Vector3 InitialFrameScale;
	Vector3 EmptyGaugeScale;
	Vector3 transitionGauseScale;
	private float offset;
	Timer Timer;
	Princess Princess;
	Steward Steward;

	GameObject Frame;
	
	// Use this for initialization
	void Start () {
		Frame = GameObject.Find ("GaugeFrame");
		ContentGauge = GameObject.Find ("ContentGauge");
		GaugeContent = GameObject.Find ("TimerGauge");
		GaugeFrame = GameObject.Find ("GaugeFrame");
		Steward = GameObject.Find ("Steward").GetComponent<Steward>();
		InitialGaugeScale = transform.localScale;
		InitialFrameScale = Frame.transform.localScale;
		EmptyGaugeScale = InitialGaugeScale;
		EmptyGaugeScale.y = 0;
		startRevive = false;
		StartDrop = true;
		Princess = GameObject.Find ("Princess").GetComponent<Princess>();
		Timer = GameObject.Find("Timer").GetComponent<Timer>();
		// offset is fixed from the first frame's deltaTime, so the later color change speed
		// follows the frame rate.
		offset = Time.deltaTime * 3;

		// ratio keeps the frame proportional to the bar: the frame gets time / 2 × ratio, matching
		// the bar's time / 2.
		ratio = InitialFrameScale.y / InitialGaugeScale.y;
		Color = new Color();

		InitialColor = ContentGauge.renderer.sharedMaterial.color;
	}

	private float ratio;
		// Update is called once per frame
		void Update () {
			if (this.Timer.Status () == "Wait") {
			Color = ContentGauge.renderer.sharedMaterial.color;
			if(Timer.GetTimeLeft() >= 2.0){
				if(Steward.Status() == "Wait"){
				}
				// Writing sharedMaterial changes the material asset itself, so every renderer
				// using that material changes color too.
				ContentGauge.renderer.sharedMaterial.color = new Color(0,1.0f,0.0f);
			}else if(Timer.GetTimeLeft() < 2.0f && Timer.GetTimeLeft() > 1.0f){
				if(ContentGauge.renderer.sharedMaterial.color.r <= 1.0f){
					Color.r += offset;
					ContentGauge.renderer.sharedMaterial.color = Color;
				}
			}else if(Timer.GetTimeLeft() < 1.0f && Timer.GetTimeLeft() > 0.0f){
				if(ContentGauge.renderer.sharedMaterial.color.g > 0.0f){
					Color.g -= offset;
					ContentGauge.renderer.sharedMaterial.color = Color;
				}
			}else {
				ContentGauge.renderer.sharedMaterial.color = new Color(0.0f,1.0f,0.0f);
				// The green is overwritten at once by the color saved in Start, so outside these
				// ranges the bar returns to its starting color.
				ContentGauge.renderer.sharedMaterial.color = InitialColor;
			}

			if(StartDrop){
				transform.localScale = InitialGaugeScale;
				InitialFrameScale.y = Timer.GetTimeLeft() / 2 * ratio;
				Frame.transform.localScale = InitialFrameScale;
				transitionGauseScale = transform.localScale;
				StartDrop =false;
			}
			if(transitionGauseScale.y <= 0.05 && transitionGauseScale.y > 0){
				transitionGauseScale.y = Timer.GetTimeLeft()/2;
				transform.localScale = transitionGauseScale;
			}else if(transitionGauseScale.y <= 0){
				Princess.StopKick();
				transform.localScale = EmptyGaugeScale;
				Timer.SetStatus("TimeOver");
			}else {
				transitionGauseScale.y = Timer.GetTimeLeft()/2;
				transform.localScale = transitionGauseScale;
			}
			}else {
				StartDrop = true;
				StartGauge();
			}
		}
	private Color Color;
	private Color InitialColor;
	private GameObject GaugeFrame;
	private GameObject GaugeContent;
	private GameObject ContentGauge;
	private bool startRevive;
	private bool StartDrop;
	private void StartGauge(){
		GaugeContent.SetActive (true);
		GaugeFrame.SetActive (true);
	}
	private void StopGauge(){
		GaugeContent.SetActive (false);
		GaugeFrame.SetActive (false);
	}
}
