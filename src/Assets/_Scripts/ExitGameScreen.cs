/*
 * QuitGame closes the running application through Application.Quit.
 */
using UnityEngine;

public class ExitGameScreen : MonoBehaviour {

	public void QuitGame () {
		Application.Quit();
	}

	void Start () {
	
	}
}
