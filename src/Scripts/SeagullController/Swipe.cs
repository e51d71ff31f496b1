/*
 * Turns a mouse or touch drag into one grid step for each frame it is held: past deadZone pixels
 * the larger axis wins, so a drag of (30,-50) gives (0,-1), and lifting resets the step to zero.
 */
using UnityEngine;

public class Swipe : MonoBehaviour {
	public static Swipe _swipe;
	
	// The grid step the player asks for: (+-1,0), (0,+-1) or zero
	public Vector2 touchPos;
	public float deadZone = 20f;
	
	private Vector2 startPos;
	private bool isTouching;
	
	void Awake () {
		_swipe = this;
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			startPos = Input.mousePosition;
			isTouching = true;
		}
		
		if(Input.GetMouseButton(0) && isTouching) {
			Vector2 drag = (Vector2)Input.mousePosition - startPos;
			if(drag.magnitude > deadZone) {
				if(Mathf.Abs(drag.x) > Mathf.Abs(drag.y)) {
					touchPos = new Vector2(Mathf.Sign(drag.x), 0);
				}
				else {
					touchPos = new Vector2(0, Mathf.Sign(drag.y));
				}
			}
		}
		
		if(Input.GetMouseButtonUp(0)) {
			isTouching = false;
			ResetJoys();
		}
	}
	
	public void ResetJoys () {
		touchPos = Vector2.zero;
	}
}
