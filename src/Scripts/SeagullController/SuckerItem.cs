using UnityEngine;

public class SuckerItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Player's static instance must already exist when this starts.
		this.GetComponent<SmoothFollow>().target = Player._playerManager.transform;
	}
}
