using UnityEngine;

public class EquipButton : MonoBehaviour {

	public GameObject otherButton; // This is so the parent watches out for this
	private string itemID;
	public GameObject equipButton;
	// Use this for initialization
	void Awake () {
		
	}
	
	void Start () {
		// The parent must carry a UIItem, whose itemID this button acts on.
		itemID = transform.parent.GetComponent<UIItem>().itemID;
	}
	
	void OnClick () {
		if(PlayerProfile.profileInstance != null){
			
			// The unequip path depends on this object being named exactly _UnequipButton.
			if(gameObject.name == "_UnequipButton"){
				if(PlayerProfile.profileInstance.currentEquip.Contains(itemID)){
					PlayerProfile.profileInstance.UnEquipItem(itemID);
					equipButton.SetActive(false);
				}
			}
			
			// Only owned items get equipped and swap to the other button. Clicking an unowned one
			// changes nothing.
			if(PlayerProfile.profileInstance.invent.Contains(itemID)){
				if(gameObject.name == "_UnequipButton"){
					PlayerProfile.profileInstance.UnEquipItem(itemID);
				}
				else{
					// IDs containing "skin" go to the skin slot and the rest to the item slot.
					if(!itemID.Contains("skin")){
						transform.parent.GetComponent<UIItem>().EquipItem();
					}
					else{
						transform.parent.GetComponent<UIItem>().EquipSkin();
					}
					PlayerProfile.profileInstance.EquipItem(itemID);
				}
				
				// Switch buttons, if item is there then not equiped
				// otherwise equip the item
				
				gameObject.SetActive(false);
				otherButton.SetActive(true); 
			}
		}
	}
}
