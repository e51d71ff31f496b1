/*
 * Relays animation events to the Player instance cached at Start. The events play get-up, fly and
 * idle animations, end the ghost state and clear a Punched power-down. ScreenShake shakes the
 * camera only when the grid mover has no input.
 */
using UnityEngine;

public class PlayerAnimationEvents : MonoBehaviour {
	
	private Player playerRef;
	
	public void Start() {
		playerRef = Player._playerManager;
	}
	
	public void GetUp() {
		if(!playerRef.isAlive()) {
			playerRef.playerAnim.CrossFade("GetUp");
		} 
		ResetPlayerState();
	}
	
	public void ResetPlayerState () {
		if(playerRef.powerDown == Player.PowerDown.Punched)
			playerRef.powerDown = Player.PowerDown.None;
		PlayDefaultIdle();
	}
	
	public void FlyUp(){
		playerRef.playerAnim.CrossFade("Fly");
	}
	
	public void DisableEthereal() {
		playerRef.DisableGhostProtocol();
	}

	public void PlayIdle() {
		playerRef.PlayIdle();
	}
	
	public void PlayDefaultIdle() {
		playerRef.PlayDefaultIdle();
	}

	public void ScreenShake() {
		if(GridMove.gridManager.isNoInput()) {
			UIManager.manager.CamScreenShake();
		}
	}

}
