/*
 * Each method restarts the matching credit screen position tween from its start and plays it
 * forward, for entering or leaving.
 */
using UnityEngine;

public class Credits : MonoBehaviour {

	public TweenPosition creditScreenEnter;
	public TweenPosition creditScreenExit;
	// Use this for initialization
	void Start () {
	
	}

	public void CreditsEnter () {
		creditScreenEnter.Reset();
		creditScreenEnter.enabled = true;
		creditScreenEnter.Play(true);
	}

	public void CreditsExit () {
		creditScreenExit.Reset();
		creditScreenExit.enabled = true;
		creditScreenExit.Play(true);
	}
}
