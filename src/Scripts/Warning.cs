/*
 * Flashes a warning signal when something tagged CloseCall enters, switching the tween and its
 * object on and restarting a counter at 0. Update hides them once the counter passes 0.75 seconds,
 * and a negative counter means no warning has begun.
 */
using UnityEngine;

public class Warning : MonoBehaviour {

	public TweenColor signalTween;
	public float warningCounter = -1;
	
	void Awake() {
		signalTween.enabled = false;	
		signalTween.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			if(warningCounter >= 0) {
			warningCounter += Time.deltaTime;
			if(warningCounter > 0.75f) {
				signalTween.enabled = false;
				signalTween.gameObject.SetActive(false);
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "CloseCall") {
			signalTween.gameObject.SetActive(true);
			signalTween.enabled = true;
			warningCounter = 0;
		}
	}
}
