/*
 * At start, prefixes the label's existing text with the profile's progress for milestoneName.
 */
using UnityEngine;

public class MilestoneProgress : MonoBehaviour {

	public string milestoneName;

	// Use this for initialization
	void Start () {
		if(milestoneName != null){
			GetComponent<UILabel>().text = PlayerProfile.profileInstance.GetMilestoneProgress(milestoneName) +
				GetComponent<UILabel>().text;
		}
	}
	
}
