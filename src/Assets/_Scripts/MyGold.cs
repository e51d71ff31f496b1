/*
 * Each time the object is enabled, its label shows the current gold amount, converted to text.
 */
using UnityEngine;

public class MyGold : MonoBehaviour {

	void OnEnable () {
		GetComponent<UILabel>().text = string.Empty + PlayerProfile.profileInstance.LoadCurrentGold();
	}
}
