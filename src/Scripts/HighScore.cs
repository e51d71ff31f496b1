/*
 * Shows the saved high score for the level chosen by levelIndex at start; values other than 1, 2
 * or 3 leave the label unchanged.
 */
using UnityEngine;

public class HighScore : MonoBehaviour {
	
	public int levelIndex;
	public UILabel text;
	
	// Use this for initialization
	void Start () {
		if(levelIndex == 1)
			text.text = PlayerPrefs.GetInt("HighScoreLevelNeighbourhood2") + "";
		else if(levelIndex == 2)
			text.text = PlayerPrefs.GetInt("HighScoreLevelCityStreet2") + "";
		else if(levelIndex == 3)
			text.text = PlayerPrefs.GetInt("HighScoreHighway") + "";
	}
}
