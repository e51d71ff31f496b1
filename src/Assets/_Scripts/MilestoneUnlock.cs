/*
 * Unlock plays the popup animation, sets its text and shows one medal picked by type.
 */
using UnityEngine;

public class MilestoneUnlock : MonoBehaviour {

	public GameObject gold;
	public GameObject silver;
	public GameObject bronze;
	public UILabel text;

	public Animation anim;

	// Use this for initialization
	void Start () {
	
	}

	public void Unlock ( string txt, int type ) {
		anim.Play("MilestonePopup");
		text.text = txt;
		// Type 1 shows bronze, 2 shows silver and 3 shows gold; any other value leaves the medals
		// as they were.
		if(type == 1){
			gold.SetActive(false);
			silver.SetActive(false);
			bronze.SetActive(true);
		}
		else if(type == 2) {
			gold.SetActive(false);
			silver.SetActive(true);
			bronze.SetActive(false);
		}
		else if(type == 3) {
			gold.SetActive(true);
			silver.SetActive(false);
			bronze.SetActive(false);
		}
	}
}
