/*
 * Counts taps, and from the second tap on it turns off the high-score effect, plays a sound and
 * hides this object.
 */
using UnityEngine;

public class NewBestScoreTap : MonoBehaviour {

	public int doubleTap = 0;

	public void TapMe () {
		doubleTap++;
		
		if(doubleTap >= 2) {
			UIManager.manager.EnableHighEffect(false);
			SFXHandler.sfx.Play("medicalreport");

			gameObject.SetActive(false);
		}
	}
}
