/*
 * Replays one of two position tweens from its start, one when the credits button enters and one
 * when it exits.
 */
using UnityEngine;

public class CreditsBackButton : MonoBehaviour {

	public TweenPosition creditButtonEnter;
	public TweenPosition creditButtonExit;

	void Start () {
	}

	public void CreditsButtonEnter() {
		// Each call rewinds the tween before playing, so it always starts from the beginning.
		creditButtonEnter.Reset();
		creditButtonEnter.enabled = true;
		creditButtonEnter.Play(true);
	}

	public void CreditsButtonExit() {
		creditButtonExit.Reset();
		creditButtonExit.enabled = true;
		creditButtonExit.Play(true);
	}
}
