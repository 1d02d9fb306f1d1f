/*
 * Animates a sprite through five movement modes chosen by SetStatus, which seeds random speeds and
 * counters before Update runs the matching case on each unpaused frame. A Status of -1 does
 * nothing. The modes are a short shake started by Swang, a fall, a grow-and-spin exit, a fly-up
 * that fades into a star sprite and plays the animation, and a drop that speeds up after a delay.
 * The falling exits destroy the object below y = -10.
 */
using UnityEngine;

public class StewardGoAwayController : MonoBehaviour {

	public int Status = -1;

	float SpeedX;
	float PrimSpeed;
	float PrimGrabity = 0.01f;

	float Var1;
	float Var2;
	float Var3;
	Color Var4;
	float FadeRatio;
	float EndPos;
	bool Flg;
	bool Flg2;

	public Sprite FlyAwayStar;

	SpriteRenderer SpRenderer;

	Vector3 Speed;

	Stage Stage;

	void Start()
	{
		SpRenderer = this.gameObject.GetComponent<SpriteRenderer>();
		this.animation.Stop();

		Stage = GameObject.Find ("Stage").GetComponent<Stage>();
	}

	void Update()
	{
		if(!GameController.Pause)
		{
			switch(Status)
			{
			case 0:
				if(Flg)
				{
					// Var1 counts seconds since Swang. Under 0.05 the sprite steps right by Var1
					// each frame. Between 0.05 and 0.1 it steps left, but PrimSpeed falls from
					// 0.01 by 0.01 per step, and once it is negative the empty branch ends the
					// motion, so the left step lasts at most two frames.
					Var1 += 1 * Time.deltaTime;
					if(Var1 < 0.05f && Flg2)
					{
						PrimSpeed = 0.01f;
						Speed = new Vector3(Var1, 0f);
						this.transform.localPosition += Speed;
					}
					else if(!Flg2 && PrimSpeed < 0)
					{
			
					}
					else if(Var1 > 0.05f && Var1 < 0.1f)
					{
						PrimSpeed -= 0.01f;
						Flg2 = false;
						Speed = new Vector3(Var1 * -1f, 0f);
						this.transform.localPosition += Speed;
				
					}
				}
				break;

			case 1:
				// Gravity lowers the vertical speed by 0.05 per frame; starting at 0.75, the
				// sprite turns downward after 15 frames.
				PrimSpeed -= PrimGrabity * 5;
				Speed = new Vector3(SpeedX, PrimSpeed);
				this.transform.position += Speed;

				if(this.transform.localPosition.y < -10)
				{
					Destroy(this.gameObject);
				}
				break;

			case 2:
				if(this.transform.localScale.x < 6)
				{
					SpeedX += 6 * Time.deltaTime;
					// SpeedX rises by 6 per second, and both offsets are squared, so the drift is
					// always up and right and accelerates until the x scale reaches 6.
					Speed = new Vector3( Mathf.Pow(SpeedX + Var1, 2), Mathf.Pow(SpeedX + Var2, 2), 0f);
					this.transform.position += Speed;
					
					Speed = new Vector3(SpeedX, SpeedX, 0f);
					this.transform.localScale += Speed;
					Speed = new Vector3(0f, 0f, SpeedX * Var3 * 20f);
					this.transform.localEulerAngles += Speed;
				}
				else
				{
					// The fall per frame is PrimSpeed² / 10000, with PrimSpeed growing by 5 each
					// frame: 0, then 0.0025, then 0.01.
					Speed = new Vector3(0, PrimSpeed*PrimSpeed / 10000, 0f);
					this.transform.position -= Speed;
					PrimSpeed += 5;	
				
					if (this.transform.position.y < -10)
					{
						Destroy(this.gameObject);
					}
				}
				break;

			case 3:
				if(!Flg)
				{
					Speed = new Vector3(SpeedX, PrimSpeed);
					this.transform.position += Speed;

					if(this.transform.localPosition.y > 8.5 && Speed.y > 0)
					{
						this.transform.localScale = new Vector3(0.3f, 0.3f);
						this.transform.localEulerAngles = new Vector3(0.1f, 0.1f, 211f);
						Var1 = Random.Range(1f, 2.5f);
						Var2 = Random.Range(0.1f, 3f);
						Var3 = Random.Range(2f, 3f);
						this.transform.localPosition = new Vector3(Var1, 7 + Var2);
						Var2 = this.transform.localPosition.y;
						Speed = new Vector3(-0.03f * Var3, -0.1f * Var3);
						EndPos = Random.Range(5f, 2f);
						Flg = true;
					}
				}
				else
				{
					// Var2 holds the restart height, so FadeRatio runs from 1 there to 0 at EndPos
					// and drives both alpha and scale.
					FadeRatio = (this.transform.localPosition.y - EndPos) / (Var2 - EndPos);
					SpRenderer.color = new Color(1f, 1f, 1f, FadeRatio);

					this.transform.localPosition += Speed/4f;
					this.transform.localScale = new Vector3(0.5f * FadeRatio + 0.3f, 
					                                                  0.5f * FadeRatio + 0.3f, 1);
					this.transform.localEulerAngles += new Vector3(0f, 0f, Var1/3);
					
					if(this.transform.localPosition.y < EndPos)
					{
						Var1 = 0f;
						Speed = new Vector3(0, 0f);
						SpRenderer.color = new Color(1f, 1f, 1f, 0.5f);
						SpRenderer.sprite = FlyAwayStar;
						SpRenderer.sortingOrder = 1;
						this.animation.Play();
					}
				}
				break;

			case 4:
				// Var2 counts seconds. Before Var1 seconds, the downward speed Var3 grows by the
				// tiny PrimSpeed each frame; afterwards it grows by the larger SpeedX, so the
				// object creeps, then drops fast.
				Var2 += 1 * Time.deltaTime;
				if(Var2 < Var1)
				{
					Var3 -= PrimSpeed;
				}
				else
				{
					Var3 -= SpeedX;
				}
				this.transform.localPosition += new Vector3(0f, Var3);
				break;
			}
		}
	}

	public void SetStatus(int status)
	{
		Status = status;
		switch(Status)
		{
		case 0:
			Flg = false;
			Flg2 = true;

			Var1 = 0;
			break;

		case 1:
			SpeedX = Random.Range(0.01f, 0.6f);
			PrimSpeed = Random.Range(0.5f, 1f);
			break;

		case 2:
			SpeedX = 0.01f;
			PrimSpeed = 0f;

			Var1 = Random.Range(0.1f, 0.15f);
			Var2 = Random.Range(-0.18f, 0.18f);
			Var3 = Random.Range(-1f, 1f);
			break;

		case 3:
			SpeedX = Random.Range(0.01f, 0.05f);
			PrimSpeed = Random.Range(0.7f, 1.3f);

			Flg = false;
			break;

		case 4:
			SpeedX = Random.Range(0.05f, 0.2f);
			PrimSpeed = Random.Range(0.0002f, 0.00001f);
			Var1 = Random.Range(0.3f, 0.5f);
			Var2 = 0f;
			Var3 = 0f;
			break;
		}
	}

	public void DestroyObj()
	{
		Destroy(this.gameObject);
	}

	public void Swang()
	{
		Flg = true;
	}
}
