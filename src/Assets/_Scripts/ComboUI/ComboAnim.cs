/*
 * Shows one combo gratification sprite at a time from four multiplier lists and plays the sound
 * named after that sprite. For a 10X combo it also replays a random 10X sound on every tenth
 * repeat. SetGratification hides the previous index before showing the new one, and Play10XGrat
 * counts down from the value SetGratification sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboAnim : MonoBehaviour {

	public List<UISprite> list3x;
	public List<UISprite> list5x;
	public List<UISprite> list8x;
	public List<UISprite> list10x;

	private int randIter = 0;
	/// <summary>
	/// -1 makes Play10XGrat move away from zero. Only a 10X gratification starts the ten-call
	/// countdown, and on the tenth call it plays a sound and resets.
	/// </summary>
	private int gratIter = -1;

	public void DeactivateGratification(){
		list3x[randIter].gameObject.SetActive(false);
		list5x[randIter].gameObject.SetActive(false);
		list8x[randIter].gameObject.SetActive(false);
		list10x[randIter].gameObject.SetActive(false);

	}

	public void SetGratification ( string multiplierVal, int iter ) {

		DeactivateGratification();
		randIter = iter;
		gratIter = -1;
		if(multiplierVal == "3X"){
			SFXHandler.sfx.Play(list3x[iter].name);
			list3x[iter].gameObject.SetActive(true);
		}
		else if(multiplierVal == "5X"){
			SFXHandler.sfx.Play(list5x[iter].name);
			list5x[iter].gameObject.SetActive(true);
		}
		else if(multiplierVal == "8X"){
			SFXHandler.sfx.Play(list8x[iter].name);
			list8x[iter].gameObject.SetActive(true);
		}
		else if(multiplierVal == "10X"){
			SFXHandler.sfx.Play(list10x[iter].name);
			list10x[iter].gameObject.SetActive(true);
			gratIter = 10;
		}

	}

	public void Play10XGrat () { 
		gratIter--;
		// This gives an index from 0 to Count-1; an empty list would throw on the modulo.
		int rand = Random.Range(0,999999) % list10x.Count;
		if(gratIter == 0){
			SFXHandler.sfx.Play(list10x[rand].name);
			gratIter = 10;
		}
	}

}
