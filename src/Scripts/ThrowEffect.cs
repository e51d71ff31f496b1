/*
 * Plays one of two bottle-throw animations at random on wake, about half the time each. The whole
 * thrown object is destroyed when it touches anything tagged Pavement or Road.
 */
using UnityEngine;

public class ThrowEffect : MonoBehaviour {
	
	public Animation throwAnim;
	public enum ThrowType {
		Slip,
		Stun,
		None
	}
	
	public ThrowType throwType = ThrowType.None;
	
	void Awake() {
		int random = Random.Range(0, 999999) % 100;
		if(random >= 50) {
			throwAnim.Play("BottleThrow");
		} else {
			throwAnim.Play("BottleThrowRight");
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Pavement" || other.gameObject.tag == "Road"){
			Destroy(transform.root.gameObject);
		}
	}
}
