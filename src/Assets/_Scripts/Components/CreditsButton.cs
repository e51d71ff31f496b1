/*
 * Each method restarts the credits button's enter or exit position tween from its start and plays
 * it forward.
 */
using UnityEngine;

public class CreditsButton : MonoBehaviour {

	public TweenPosition creditButtonEnter;
	public TweenPosition creditButtonExit;

	// Use this for initialization
	void Start () {
	
	}

	public void CreditsButtonEnter () {
		creditButtonEnter.Reset();
		creditButtonEnter.enabled = true;
		creditButtonEnter.Play(true);
	}

	public void CreditsButtonExit () {
		creditButtonExit.Reset();
		creditButtonExit.enabled = true;
		creditButtonExit.Play(true);
	}
}
