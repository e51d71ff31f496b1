/*
 * Forwards UI calls to UIManager. Both play methods zoom the main-menu camera only when the menu
 * is in its MainMenu state and then re-enable clicks; the other methods toggle clicking or
 * reactivate the milestones node.
 */
using UnityEngine;

public class Milestone : MonoBehaviour {

	public UIPanel milestoneRoot;

	public void PlayAnim () {
		if(UIManager.manager.mainState == UIManager.MainMenuState.MainMenu){
			UIManager.manager.mainMenu.animation.Play("CameraZoomNoFlash");
		}
		EnableClick();
	
	}

	public void PlayAnimStore () {
		if(UIManager.manager.mainState == UIManager.MainMenuState.MainMenu){
			UIManager.manager.mainMenu.animation.Play("CameraZoomNoFlash");
		}
		EnableClick();
	}

	public void MilestoneReset () {
		UIManager.manager.milestonesNode.SetActive(true);
	}

	public void EnableClick () {
		UIManager.manager.EnableClick(true);
	}

	public void DisableClick () {
		UIManager.manager.EnableClick(false);
	}
}
