/*
 * A game-screen controller that hides the ad object in release builds during Initialize, which the
 * base calls from Awake. Every transition is forwarded to the base unchanged. PressPause pauses
 * without the enabled and back-key checks that Escape applies.
 */
using UnityEngine;

public class GameUI : EX2D_GUIController
{
    public exAtlas m_Atlas = null;

	public GameObject m_Ad;
	
	override public void Initialize(){
		if( Property.release ){
			if (m_Ad != null) m_Ad.SetActive(false);
		}
	}
	
	override public void Open(string animationName){
		base.Open(animationName);
	}
	
	override public void Close(string animationName){
		base.Close(animationName);
	}
	
	override protected void PlayOpenAnimation(string animationName){
		base.PlayOpenAnimation(animationName);
	}
	
	override protected void PlayCloseAnimation(string animationName){
		base.PlayCloseAnimation(animationName);
	}
	
	override public void OnOpened(){
		base.OnOpened();
	}
	
	override public void OnClosed(){
		base.OnClosed();
	}
	
	public void PressPause()
	{
		GameController.GetInstance().ApplyPause();
	}
}
