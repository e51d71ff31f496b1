/*
 * Drives one milestone entry in a menu. It hides the lock when the profile marks the milestone as
 * 1, and shows a header and label while the profile's new-achievement list contains its code.
 * While an object tagged Milestone overlaps it, the entry shows its header and description and
 * grows.
 */
using UnityEngine;

public class MilestoneObject : MonoBehaviour {
	
	public GameObject ifLocked;
	public GameObject labelCount;
	public string text;
	public string header;
	public string milestoneCode;
	public UILabel headerText;
	public UILabel despText;
	public GameObject headerGO;
	public GameObject labelGO;
	
	void Awake() {
		if(ifLocked != null)
		{
			int unLock;
			// An empty stored value counts as locked; any other value must parse as an integer,
			// and only 1 unlocks.
			if(PlayerProfile.profileInstance.GetMilestone(milestoneCode) == string.Empty)
			{
				unLock = 0;
			}
			else 
			{
				unLock = int.Parse (PlayerProfile.profileInstance.GetMilestone(milestoneCode));
			}
			
			if(unLock == 1)
			{
				if(labelCount != null)
				{
					labelCount.SetActive(false);
				}
				ifLocked.SetActive(false);
			}
			
			// The header and label start hidden here, and OnEnable, which runs after Awake, turns
			// them back on for codes in the new-achievement list.
			headerGO.SetActive(false);
			labelGO.SetActive(false);
			//Takes care of the highlight "new"
			
		}
	}
	
	void OnEnable()
	{
		CheckIfUnlocked();
	}
	
	public void CheckIfUnlocked()
	{
		string finalString = PlayerProfile.profileInstance.GetMilestone("NewAchievementCount");
		// This is a substring match, so a code that appears inside another listed code also
		// matches.
		if(finalString.Contains(milestoneCode))
		{
			headerGO.SetActive(true);
			labelGO.SetActive(true);
		}
	}
	// Use this for initialization
	void Start () {
			
	}
	
	//detect if milestone object is infront of player
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Milestone")
		{
			despText.text = this.text;
			headerText.text = this.header;
			transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Milestone")
		{
			despText.text = string.Empty;
			headerText.text = string.Empty;
			// Restores the resting scale after the 0.65 enlargement on enter.
			transform.localScale = new Vector3(0.5803592f, 0.5803592f, 0.5803592f);
		}
	}
}
