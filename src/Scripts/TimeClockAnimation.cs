using UnityEngine;

public class TimeClockAnimation : MonoBehaviour {

	public UISpriteAnimation timeClockAnim;
	private float delay;
	// Use this for initialization
	void Start () {
		delay = 0;
		timeClockAnim.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Toggles the sprite animation on and off once per second, giving a blink.
		if(delay >= 0) {
			delay += Time.deltaTime;
			if(delay > 1) {
				delay = 0;
				timeClockAnim.enabled = !timeClockAnim.enabled;
			}
		}
	}
}
