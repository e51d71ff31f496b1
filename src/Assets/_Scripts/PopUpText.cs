/*
 * Shows a reward popup. InitPopUp picks one of six banner objects by exact match on the header
 * string and one of six item objects by substring of the item name, sets the description, then
 * plays the "ItemPopup" animation and a whoosh sound. Awake exposes the latest instance through
 * the static popUp, and Disable hides the popup's whole root hierarchy.
 */
using UnityEngine;

public class PopUpText : MonoBehaviour {
	public UILabel header;
	public UILabel desp;
	/// <summary>
	/// Reassigned by every Awake, so the most recently awoken instance wins.
	/// </summary>
	public static PopUpText popUp;
	
    public GameObject voltron;
	public GameObject gladitor;
	public GameObject googles;
	public GameObject bandana;
	public GameObject suction;
	public GameObject jacket;
	
	
	public GameObject farewell;
	public GameObject insurance;
	public GameObject randomBakwas;
	public GameObject twiceAsNice;
	public GameObject secondRun;
	public GameObject bonanza;
	
	void Awake() {
		popUp = this;
	}
	
	/// <summary>
	/// Destroys the component held by popUp, then clears the static so callers see null.
	/// </summary>
	void OnDestroy() {
		Destroy(popUp);
		popUp = null;
	}
	
	/// <summary>
	/// A head matching none of the six cases leaves the banners as they were. The header label is
	/// not written; head only selects a banner.
	/// </summary>
	public void InitPopUp(string head, string description, string itemName = "") {
		if(head == "Fortune") {
			bonanza.SetActive(false);
			randomBakwas.SetActive(true);
			farewell.SetActive(false);
			insurance.SetActive(false);
			secondRun.SetActive(false);
			twiceAsNice.SetActive(false);
		}
		else if(head == "1000" || head == "1500" || head == "2500") {
			randomBakwas.SetActive(false);
			bonanza.SetActive(true);
			farewell.SetActive(false);
			insurance.SetActive(false);
			secondRun.SetActive(false);
			twiceAsNice.SetActive(false);
		}
		else if(head == "Free") {
			randomBakwas.SetActive(false);
			farewell.SetActive(true);
			bonanza.SetActive(false);
			insurance.SetActive(false);
			secondRun.SetActive(false);
			twiceAsNice.SetActive(false);
		}
		else if(head == "2x") {
			randomBakwas.SetActive(false);
			farewell.SetActive(false);
			insurance.SetActive(false);
			bonanza.SetActive(false);
			secondRun.SetActive(false);
			twiceAsNice.SetActive(true);
		}
		else if(head == "Revive") {
			randomBakwas.SetActive(false);
			farewell.SetActive(false);
			insurance.SetActive(false);
			bonanza.SetActive(false);
			secondRun.SetActive(true);
			twiceAsNice.SetActive(false);
		}
		else if(head == "Insurance") {
			randomBakwas.SetActive(false);
			farewell.SetActive(false);
			insurance.SetActive(true);
			bonanza.SetActive(false);
			secondRun.SetActive(false);
			twiceAsNice.SetActive(false);
		}
		
		// The description is always applied, whatever the banner outcome.
		desp.text = description;
		
		animation.Play("ItemPopup");
		SFXHandler.sfx.Play("whip_whoosh", 0.50f, false, true);
		
		// Matches the strings returned by PlayerProfile.ItemDrop, for example "Anti-Spray Googles"
		// contains "Googles". The default "" matches none, so the item objects keep their previous
		// state.
		if(itemName.Contains("Voltron")){
			voltron.SetActive(true);
			gladitor.SetActive(false);
			googles.SetActive(false);
			bandana.SetActive(false);
			jacket.SetActive(false);
			suction.SetActive(false);
			
		}
		else if(itemName.Contains("Gladitor")){
			voltron.SetActive(false);
			gladitor.SetActive(true);
			googles.SetActive(false);
			bandana.SetActive(false);
			jacket.SetActive(false);
			suction.SetActive(false);
		}
		else if(itemName.Contains("Googles")){
			voltron.SetActive(false);
			gladitor.SetActive(false);
			googles.SetActive(true);
			bandana.SetActive(false);
			jacket.SetActive(false);
			suction.SetActive(false);
		}
		else if(itemName.Contains("Bandana")){
			voltron.SetActive(false);
			gladitor.SetActive(false);
			googles.SetActive(false);
			bandana.SetActive(true);
			jacket.SetActive(false);
			suction.SetActive(false);
		}
		else if(itemName.Contains("Jacket")){
			voltron.SetActive(false);
			gladitor.SetActive(false);
			googles.SetActive(false);
			bandana.SetActive(false);
			jacket.SetActive(true);
			suction.SetActive(false);
		}
		else if(itemName.Contains("Suction")){
			voltron.SetActive(false);
			gladitor.SetActive(false);
			googles.SetActive(false);
			bandana.SetActive(false);
			jacket.SetActive(false);
			suction.SetActive(true);
		}
		
		
	}
	
	/// <summary>
	/// Deactivates the top of the transform hierarchy, not just this object.
	/// </summary>
	public void Disable() {
		transform.root.gameObject.SetActive(false);
	}

}
