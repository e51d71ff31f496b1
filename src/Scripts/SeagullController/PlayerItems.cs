/*
 * Shows and hides the player's wearable items and maps several of them to an item state on the
 * shared Player. EnableItem matches the given name by substring, tests names in a fixed order and
 * acts on the first match only. DisableItems turns every item object off and restores hair unless
 * the profile's current equipment mentions spartan or zombie. The sucker item also instantiates a
 * separate object from Resources, which DestroySuction removes together with the player's item
 * state.
 */
using UnityEngine;

public class PlayerItems : MonoBehaviour {
	
	/// <summary>
	/// Static handle set in Awake and cleared in OnDestroy.
	/// </summary>
	public static PlayerItems itemManager = null;
	
	public GameObject GladiatorHelm;
	public GameObject PowerRangerHelm;
	public GameObject SombereroHelm;
	public GameObject FeatheredCap;
	public GameObject N7Armor;
	public GameObject GarbageArmour;
	public GameObject ConstructionCap;
	public GameObject CyclopsEye;
	public GameObject Suction;
	public GameObject Pirate;
	/// <summary>
	/// Holds the instantiated Sucker object, with null meaning none exists. InitSuction and
	/// DestroySuction both check it, so repeated calls add or remove nothing extra.
	/// </summary>
	public GameObject suctionPrefab;
	public GameObject hair;
	
	public GameObject dbz;
	public GameObject superSaiyan;
	
	
	void Awake () {
		itemManager = this;
	}
	
	public void InitSuction () {
		if(suctionPrefab == null) {
			suctionPrefab = Instantiate(Resources.Load("Sucker")) as GameObject;
		}
	}
	
	public void DestroySuction () {
		if(suctionPrefab != null) {
			Player._playerManager.SetItem(Player.ItemsInvent.None);
			Destroy(suctionPrefab);
			suctionPrefab = null;
		}
	}
	
	public void DisableHair () {
		hair.SetActive(false);
	}
	
	public void GoSuperSaiyan () {
		// Swaps to superSaiyan only while dbz is active; GoNormalForm swaps back only while
		// superSaiyan is active.
		if(dbz.activeInHierarchy){
			dbz.SetActive(false);
			superSaiyan.SetActive(true);
		}
	}
	
	public void GoNormalForm () {
		if(superSaiyan.activeInHierarchy){
			dbz.SetActive(true);
			superSaiyan.SetActive(false);
		}
	}
	
	public void DisableItems() {
		GladiatorHelm.SetActive(false);
		PowerRangerHelm.SetActive(false);
		SombereroHelm.SetActive(false);
		FeatheredCap.SetActive(false);
		N7Armor.SetActive(false);
		GarbageArmour.SetActive(false);
		ConstructionCap.SetActive(false);
		CyclopsEye.SetActive(false);
		Pirate.SetActive(false);
		Suction.SetActive(false);
		// Hair comes back only when the current equipment names neither spartan nor zombie.
		if(!PlayerProfile.profileInstance.currentEquip.Contains("spartan") &&
		!PlayerProfile.profileInstance.currentEquip.Contains("zombie"))
		{
			hair.SetActive(true);
		}
		dbz.SetActive(false);
		superSaiyan.SetActive(false);
	}
	
	public void EnableItem(string itemName) {
		// Order matters when a name holds several keys; e.g. one containing both dbz and pirate
		// shows only dbz. gladitor, dbz and bikerhelm also hide hair. sombero, featheredhat,
		// constructionCap and pirate set no item state, and an unmatched name changes nothing.
		if(itemName.Contains("gladitor")) {
			hair.SetActive(false);
			GladiatorHelm.SetActive(true);
			Player._playerManager.SetItem(Player.ItemsInvent.Gladiator);
		} else if(itemName.Contains("dbz")) {
			hair.SetActive(false);
			dbz.SetActive(true);
		} else if(itemName.Contains("bikerhelm")) {
			hair.SetActive(false);
			PowerRangerHelm.SetActive(true);
			Player._playerManager.SetItem(Player.ItemsInvent.Biker);
		}else if(itemName.Contains("sombero")) {
			SombereroHelm.SetActive(true);
		}else if(itemName.Contains("featheredhat")) {
			FeatheredCap.SetActive(true);
		}else if(itemName.Contains("n7")){
			N7Armor.SetActive(true);
			Player._playerManager.SetItem(Player.ItemsInvent.AntiBully);
		}else if(itemName.Contains("bucket")) {
			GarbageArmour.SetActive(true);
			Player._playerManager.SetItem(Player.ItemsInvent.Shockproof);
		}else if(itemName.Contains("constructionCap")) {
			ConstructionCap.SetActive(true);
		}else if(itemName.Contains("cyclops")) {
			CyclopsEye.SetActive(true);
			Player._playerManager.SetItem(Player.ItemsInvent.AntiSpray);
		}else if(itemName.Contains("sucker")) {
			// The sucker shows its model, creates the follower object if none exists and sets the
			// Suction state.
			Suction.SetActive(true);
			InitSuction();
			Player._playerManager.SetItem(Player.ItemsInvent.Suction);
		}else if(itemName.Contains("pirate")) {
			Pirate.SetActive(true);
		}
	}
	
	void OnDestroy() {
		Destroy(itemManager);
		itemManager = null;
	}
}
