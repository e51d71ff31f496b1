using UnityEngine;

public class Speech : MonoBehaviour {

	public void LoadMainMenu () { 
		// Loads by scene name synchronously, so MainMenu must be in the build's scene list.
		Application.LoadLevel("MainMenu");

	}

	// Use this for initialization
	void Start () {
	
	}
}
