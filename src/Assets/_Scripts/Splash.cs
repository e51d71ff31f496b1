/*
 * Loads MainMenu in the background with activation held until EnableGame is called or the
 * splashDelay wait ends. FadeOut only enables the fade-out tween.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {
	public TweenColor fadeIn;
	public TweenColor fadeOut;

	AsyncOperation async;

	float splashDelay = 999999;

	IEnumerator Start(){
		async = Application.LoadLevelAsync("MainMenu");
		async.allowSceneActivation = false;
		yield return new WaitForSeconds(splashDelay);
		async.allowSceneActivation = true;

	}

	public void EnableGame() {
		async.allowSceneActivation = true;
	}

	public void FadeOut () {
		fadeOut.enabled = true;
	}
}
