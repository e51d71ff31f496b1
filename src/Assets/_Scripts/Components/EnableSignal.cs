/*
 * When a CarSide or Car1 collider enters, a hidden signal is shown, its scale tween restarts and a
 * sound plays. A signal that is already visible is left alone.
 */
using UnityEngine;

public class EnableSignal : MonoBehaviour {

	public TweenScale signal;

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "CarSide" || other.gameObject.tag == "Car1")
		{
			if(!signal.gameObject.activeInHierarchy){
				signal.gameObject.SetActive(true);
				signal.Reset();
				SFXHandler.sfx.Play("Tapforawesomeness", 1f);
				signal.enabled=true;
			}
		}
	}


}
