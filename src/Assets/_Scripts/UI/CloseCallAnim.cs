using UnityEngine;
using System.Collections.Generic;

public class CloseCallAnim : MonoBehaviour {

	public List<GameObject> text;
	Animation closeCall;
	// Use this for initialization
	void Start () {
		closeCall = this.animation;	
	}

	public void PlayCloseCall () { 
		//Get a random index
		int textInt = Random.Range(0,9999999) % text.Count;

		// Exactly one entry ends up active; the rest are hidden.
		for(int iter = 0; iter < text.Count; iter++){
			if(iter == textInt){ //turn on random index
				text[iter].SetActive(true);
			}
			else{ //turn off others
				text[iter].SetActive(false);
			}
		}

		//close call anim
		closeCall.Play("NearMiss");
	}

	public void StopCloseCall () { 
		// Hides every entry before the out animation, not just the one shown.
		for(int iter = 0; iter < text.Count; iter++){
			text[iter].SetActive(false);
		}

		closeCall.Play("NearMissOut");
	}
}
