/*
 * At start, hides this object unless the currently equipped items include itemName.
 */
using UnityEngine;

public class PauseMenuEquip : MonoBehaviour {

	public string itemName;

	// Use this for initialization
	void Start () {
		if(PlayerProfile.profileInstance.currentEquip.Contains(itemName) == false){
			gameObject.SetActive(false);
		}
	}
}
