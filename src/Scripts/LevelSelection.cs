/*
 * Plays the camera zoom on the main menu, only while UIManager reports the MainMenu state.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {
	
	public void PlayAnim () {
		if(UIManager.manager.mainState == UIManager.MainMenuState.MainMenu)
			UIManager.manager.mainMenu.animation.Play("CameraZoomNoFlash");
	}
}
