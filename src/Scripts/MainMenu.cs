/*
 * Handles main-menu sounds, the tap-to-start intro, the HUD and the opening animation that matches
 * UIManager's current menu state. Each method reads or changes the shared UIManager.manager state
 * or toggles the tap prompt and HUD objects, and Impact also starts the tap prompt's colour tween.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public GameObject level1Anim;
	public GameObject level2Anim;
	public GameObject level3Anim;
	public GameObject tap;
	public GameObject hud;
	public GameObject righthud;
	public TweenColor tapTween;
	// Use this for initialization
	void Start () {
	
	}
	
	//Sound Stuff
	public void Impact () {
		SFXHandler.sfx.Play("logoImpact", 0, false, false);
		tapTween.enabled = true;
	}
	
	public void RoadKill () {
		SFXHandler.sfx.Play("roadkillxtreme", 0, false, false);
	}
	//Button Animations
	public void PlayAnim () {
		if(!hud.activeInHierarchy)
		hud.SetActive(true);
		
		// Picks the animation by menu state, with Credits opening the credits screen instead;
		// whatever the state, the credit button exit runs afterwards.
		if(UIManager.manager.mainState == UIManager.MainMenuState.LevelSelection)
		{
			UIManager.manager.levelSelection.animation.Play("LevelSelect2");
			level1Anim.animation.Play("LevelButton");
			level2Anim.animation.Play("LevelButton");
			level3Anim.animation.Play("LevelButton");
		}
		else if(UIManager.manager.mainState == UIManager.MainMenuState.MileStone)
			UIManager.manager.milestone.animation.Play("MilestoneSelect");
		else if(UIManager.manager.mainState == UIManager.MainMenuState.Store)
			UIManager.manager.store.animation.Play("Store");
		else if(UIManager.manager.mainState == UIManager.MainMenuState.Credits)
		{
			UIManager.manager.OpenCreditsScreen();
		}
		UIManager.manager.ExitCreditButton();
	}
	
	
	//Main Menu Animations
	public void Tap() {
		//Play Intro
		animation.Play("Tap");
		// Touch and clicks are enabled as the intro animation starts, not after it ends.
		UIManager.manager.SetCanTouch();
		EnableClick();
	}
	
	public void HideText () {
		// Fades in through UIManager before the tap prompt is hidden.
		UIManager.manager.FadeIn();
		tap.SetActive(false);
	}
	
	public void EnableHUD () {
		tap.SetActive(false);
		righthud.SetActive(true);
		hud.SetActive(true);
		// The credit button is entered only when the menu is not already on credits.
		if(UIManager.manager.mainState != UIManager.MainMenuState.Credits)
			UIManager.manager.EnterCreditButton();
	}
	
	public void EnableClick () {
		UIManager.manager.EnableClick(true);
	}
	
	public void DisableClick() {
		UIManager.manager.EnableClick(false);
	}
}
