using UnityEngine;

public class GameStart : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// A restart skips the main menu. Clearing the flag means only the one load after it does
		// so.
		if(PlayerPrefs.GetInt("restartGame") == 1){
			// turn on joystick
			UIManager.manager.EnableJoystick();
			
			// Set restart game playerprefs to 0
			PlayerPrefs.SetInt("restartGame",0);

			// Exit Main Menu
			UIManager.manager.StateChange(UIManager.GameState.Game);
			DropManager.dropInstance.DropStuff();
			
			// Default Animations
			animation.Stop ();
			// Disabling this object after stopping its animation keeps the intro from playing on a
			// restart.
			gameObject.SetActive(false);
		}
	}
	 
	//we animate on restart
	public void Freeze () { 
		// Freeze and Unfreeze bracket the ready-set-go animation. Play resumes only in Unfreeze.
		SFXHandler.sfx.Play("red set go");
		UIManager.manager.FreezeGame ();
		Player._playerManager.PlayAnimation("GetReady");
	}
	
	//we finish animation and go back to gameplay
	public void Unfreeze () { 
		Player._playerManager.PlayIdle();
		UIManager.manager.UnFreezeGame ();
		// Items drop only after the freeze lifts.
		DropManager.dropInstance.DropStuff();
		UIManager.manager.EnableJoystick();
	}
	
	//play in animation, anim 1
	public void Ready () { 
		SFXHandler.sfx.Play("ready");
	}

	//play in animation, anim 2
	public void Set () { 
		SFXHandler.sfx.Play("set");		
	}

	//play in animation, anim 3
	public void Go () { 
		SFXHandler.sfx.Play("grabem'all");
	}
}
