/*
 * Shows the player's achievement count out of 41 in a label at start.
 */
using UnityEngine;

public class AchievementCount : MonoBehaviour {

	public UILabel achievementCountLabel;
	// Use this for initialization
	void Start () {
		achievementCountLabel.text = PlayerProfile.profileInstance.GetAchievementCount() + "/41";
	}
}
