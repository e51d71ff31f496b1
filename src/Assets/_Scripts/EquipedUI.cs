using UnityEngine;

/// <summary>
/// Store row: shows buy, equip or unequip buttons and up to three upgrade-level objects based on
/// the profile inventory.
/// </summary>
public class UIItem : MonoBehaviour {

	public GameObject equipButton;
	public GameObject unEquipButton;
	public GameObject buyButton;
	public GameObject equipped;
	
	public string itemID;
	public int itemCost;
	
	public GameObject lvl1Go;
	public GameObject lvl2Go;
	public GameObject lvl3Go;
	// Modifier Stuff
	public GameObject buyButton2;

	public string lvl2itemID;
	public int lvl2itemCost;

	public GameObject disablTxt;
	public GameObject enableItem;

	public string levelRequirement;

	void OnEnable () {
	// Only rows with a level-2 ID use the upgrade display. It unlocks when the PlayerPrefs int
	// named by levelRequirement is 1, and a missing key reads as 0.
	if(lvl2itemID != string.Empty)
	{
		if(PlayerPrefs.GetInt(levelRequirement) == 1)
		{	
			enableItem.SetActive(true);
			disablTxt.SetActive(false);

			lvl1Go.SetActive(true);
			// Checks run in order, so owning lvl2itemID overrides owning itemID and leaves level 3
			// shown.
			if(PlayerProfile.profileInstance.invent.Contains(itemID))
			{
				lvl1Go.SetActive(false);
				lvl2Go.SetActive(true);
				lvl3Go.SetActive(false);
			}
			if(PlayerProfile.profileInstance.invent.Contains(lvl2itemID))
			{
				lvl1Go.SetActive(false);
				lvl2Go.SetActive(false);
				lvl3Go.SetActive(true);
				// Colors are 0-255 values over 255: a grey of 175 for the background and (255,
				// 219, 0) for the label.
				buyButton2.transform.Find("Background").GetComponent<UILabel>().color = new Color(175/255f,175/255f,175/255f,1);
				buyButton2.transform.Find("Label").GetComponent<UILabel>().color = new Color(1,219/255f,0,1);
				buyButton2.transform.Find("Label").GetComponent<UILabel>().text = "Maxed!";
			}
		}
	}
		// Adrenaline shows level 2 once owned, even outside the levelRequirement gate.
		if(itemID == "Adrenaline" && PlayerProfile.profileInstance.invent.Contains(itemID)){
			lvl1Go.SetActive(false);
			lvl2Go.SetActive(true);
		}
		
		// Only rows with an equip button manage buy, equip and unequip state.
		if(equipButton != null){ //equiped list
			
			if(PlayerProfile.profileInstance.invent.Contains(itemID)){ //do you have the item
				
				//are you using it
				if(PlayerProfile.profileInstance.currentEquip.Contains(itemID)){ 
					buyButton.SetActive(false);
					equipButton.SetActive(false);
					unEquipButton.SetActive(true);
					equipped.SetActive(true);
				}
				
				//are you not using it
				else{
					equipButton.SetActive(true);
					unEquipButton.SetActive(false);
					buyButton.SetActive(false);
				}
				
			}
			
			
			
			else{ //when you don't have an item
				buyButton.SetActive(true);
				equipButton.SetActive(false);
				unEquipButton.SetActive(false);
			}
		}
	}
	
	void Start () {
	}

	public void EquipItem () { 
		equipped.SetActive(true);
		UIManager.manager.ItemsEquipButton(this);
	}
	
	public void EquipSkin () { 
		equipped.SetActive(true);
		UIManager.manager.SkinsEquipButton(this);
	}

	/// <summary>
	/// Resets the row to equip state if owned or buy state if not. Unequip is hidden either way.
	/// </summary>
	public void SwitchButtons ( ) { 
		if(PlayerProfile.profileInstance.invent.Contains(itemID)){
			unEquipButton.SetActive(false);
			equipButton.SetActive(true);
			equipped.SetActive(false);
			buyButton.SetActive(false);
		}
		else{
			unEquipButton.SetActive(false);
			equipButton.SetActive(false);
			buyButton.SetActive(true);
		}
	}

	// when buying the button call that is activated
	public void BuyItem () {  
		if(PlayerProfile.profileInstance != null){
			
			// if the cost is cheaper than the gold buy the item
			if(PlayerProfile.profileInstance.LoadCurrentGold() >= itemCost && !PlayerProfile.profileInstance.invent.Contains(itemID)){
			
			//equiped unlocks				
				PlayerProfile.profileInstance.BuyItem(itemID, itemCost);
				buyButton.SetActive(false);
				
				UIPopUp.popUp.InitPopUp(false);
				// equipment unlocks
				if(equipButton){ //equiped list
					equipButton.SetActive(false);

				}
				
				if(unEquipButton){ //equiped list
					unEquipButton.SetActive(true);
				}
				
				// A purchase also equips the item at once, with skin IDs going to the skin slot.
				PlayerProfile.profileInstance.EquipItem(itemID);
				if(itemID.Contains("skin")){ 
					EquipSkin();
				}
				else{
					EquipItem();
				}
			}
			else{
				// Also shown when the item is already owned, not only when gold is short.
				UIPopUp.popUp.NoFunds();
			}
		}
	}

	public void ConfirmBuy () {  
		// if the cost is cheaper than the gold buy the item
		if(PlayerProfile.profileInstance.LoadCurrentGold() >= itemCost && !PlayerProfile.profileInstance.invent.Contains(itemID)){
			UIPopUp.popUp.BuyConfirmation(this);
		}
		else{
			UIPopUp.popUp.NoFunds();
		}
	}
	
	public void ConfirmUp1 () { 
		// if the cost is cheaper than the gold buy the item
		if(PlayerProfile.profileInstance.LoadCurrentGold() >= itemCost && !PlayerProfile.profileInstance.invent.Contains(itemID)){
			
			UIPopUp.popUp.Upgrade1Confirmation (this);
		}
		else{
			UIPopUp.popUp.NoFunds();
		}
	}
	
	public void ConfirmUp2 () { 
		// if the cost is cheaper than the gold buy the item
		if(PlayerProfile.profileInstance.LoadCurrentGold() >= lvl2itemCost && PlayerProfile.profileInstance.invent.Contains(itemID)){
			
			if(!PlayerProfile.profileInstance.invent.Contains(lvl2itemID))
			UIPopUp.popUp.Upgrade2Confirmation (this);
		}
		else{
			UIPopUp.popUp.NoFunds();
		}
	}
	
		public void UpgradeItem1 () {  
		// Buys itemID as the first upgrade step without equipping it.
		if(PlayerProfile.profileInstance != null){
			
			// if the cost is cheaper than the gold buy the item
			if(PlayerProfile.profileInstance.LoadCurrentGold() >= itemCost && !PlayerProfile.profileInstance.invent.Contains(itemID)){
			
			//equiped unlocks				
				PlayerProfile.profileInstance.BuyItem(itemID, itemCost);
				UIPopUp.popUp.InitPopUp(false);
				
				lvl1Go.SetActive(false);
				lvl2Go.SetActive(true);
				lvl3Go.SetActive(false);
			}
			else{
				UIPopUp.popUp.NoFunds();
			}
		}
	}

	public void UpgradeItem2 () {  
		if(PlayerProfile.profileInstance != null){
			
			// if the cost is cheaper than the gold buy the item
			if(PlayerProfile.profileInstance.LoadCurrentGold() >= lvl2itemCost && !PlayerProfile.profileInstance.invent.Contains(lvl2itemID) && lvl2itemCost != 0){
				
				// next level items
				lvl1Go.SetActive(false);
				lvl2Go.SetActive(false);
				lvl3Go.SetActive(true);
				
				// Only the text changes here. The Maxed colors are applied by OnEnable.
				buyButton2.transform.Find("Label").GetComponent<UILabel>().text = "Maxed!";
				
				//equiped unlocks				
				PlayerProfile.profileInstance.BuyItem(lvl2itemID, lvl2itemCost);
				UIPopUp.popUp.InitPopUp(false);
				
			}
			else{
				UIPopUp.popUp.NoFunds();
			}
		}
	}
}
