/*
 * Hides the signal object when a collider tagged CarSide or Car1 enters this trigger.
 */
using UnityEngine;

public class DisableSignal : MonoBehaviour {

	public GameObject signal;
	
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "CarSide" || other.gameObject.tag == "Car1")
		{
			signal.SetActive(false);
		}
	}
}
