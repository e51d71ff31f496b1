/*
 * Shows a loading screen while the scene named by the profile loads in the background with
 * activation held back. Awake picks either a random tip or the tutorial panel, and Update animates
 * the dots and reveals the play button once loading is far enough along. EnableGame releases the
 * scene switch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loading : MonoBehaviour {
	public GameObject playGameButton;
	public UILabel text;
	public UILabel tipLabel;
	public UILabel titleLabel;
	public List<string> loadTips;
	private string defaultText = "Loading";
	private float delayCounter = 0;
	private string dotList = "";
	private AsyncOperation async;
	public GameObject tips;
	public GameObject gameTutor;
	string lvlName;
	bool isActivated = false;
	public UILabel buttonText;
	bool dontSpam = false;
	public Animation load;

	void Awake () {
		buttonText.text = "Tap for Awesomeness!";
		lvlName = PlayerProfile.profileInstance.GetLoadLevelName();
		if(lvlName == "MainMenu") {
			gameTutor.SetActive(false);
			tips.SetActive(true);
			int rand = Random.Range(0,9999999) % loadTips.Count;
			// Each tip entry is split at commas into a title and a body; an entry with fewer than
			// two non-empty parts throws on the second index.
			string [] tipsPair = loadTips[rand].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
			titleLabel.text = tipsPair[0];
			tipLabel.text = tipsPair[1];
		}
		else {
			tips.SetActive(false);
			gameTutor.SetActive(true);
		}
	}

	IEnumerator Start(){
		async = Application.LoadLevelAsync(lvlName);

		async.allowSceneActivation = false;
		// The coroutine only waits here; the scene switch comes from EnableGame setting
		// allowSceneActivation.
		yield return new WaitForSeconds(9999999);

	}

	//let the load level finish for you, or the player taps to allow the application to ready the map
	public void EnableGame () {
		if(SFXHandler.sfx != null){
			SFXHandler.sfx.Play("logoImpact");
		}
		async.allowSceneActivation = true;
	}

	void Update () {
		if(!isActivated){
			delayCounter += Time.deltaTime;

			if(delayCounter > 0.2f){
				// The dots cycle from none to five, because adding a sixth clears the string, so
				// the label runs from Loading through Loading..... and back.
				dotList += ".";
				if(dotList.Length > 5){
					dotList = "";

				}
				delayCounter = 0;
				text.text = defaultText + dotList;
			}

		}

		// With activation held, Unity stops reporting progress at 0.9, which keeps this threshold
		// reachable. isActivated makes this block run once and also stops the dot animation.
		if(async.progress > 0.80f && !isActivated){
			SFXHandler.sfx.Play("Tapforawesomeness");
			load.Play("LoadOut");
			isActivated = true;
			playGameButton.SetActive(true);

		}
	}
}
