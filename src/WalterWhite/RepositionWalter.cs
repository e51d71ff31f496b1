using UnityEngine;

/// <summary>
/// Empty component; Start has no body, so it adds no behaviour.
/// </summary>
public class RepositionWalter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
}
