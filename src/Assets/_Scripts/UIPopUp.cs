/*
 * One confirmation dialog shared through popUp: each request records its kind and item, sets the
 * text and opens the window, and ConfirmYes acts on that record, while closing clears it. NoFunds
 * hides the yes button, and ConfirmYes does nothing for it.
 */
using UnityEngine;

public class UIPopUp : MonoBehaviour {
	public static UIPopUp popUp;
	
	private enum PopUpType {
		None,
		Quit,
		Buy,
		Upgrade1,
		Upgrade2,
		NoFunds,
	}
	
	public GameObject popUpWindow;
	public UILabel popUpText;
	public GameObject yesButton;
	
	private PopUpType popUpType = PopUpType.None;
	private UIItem currentItem;
	
	void Awake () {
		popUp = this;
	}
	
	/// <summary>
	/// A new request replaces the record of an open one without closing it first.
	/// </summary>
	private void Show (PopUpType type, string text, UIItem item) {
		popUpType = type;
		currentItem = item;
		popUpText.text = text;
		yesButton.SetActive(type != PopUpType.NoFunds);
		InitPopUp(true);
	}
	
	public void InitPopUp (bool isOpen) {
		popUpWindow.SetActive(isOpen);
		if(!isOpen) {
			popUpType = PopUpType.None;
			currentItem = null;
		}
	}
	
	public void QuitConfirmation () {
		Show(PopUpType.Quit, "Do you really want to quit?", null);
	}
	
	public void BuyConfirmation (UIItem item) {
		Show(PopUpType.Buy, "Buy this item for " + item.itemCost + " gold?", item);
	}
	
	public void Upgrade1Confirmation (UIItem item) {
		Show(PopUpType.Upgrade1, "Upgrade this power up for " + item.itemCost + " gold?", item);
	}
	
	public void Upgrade2Confirmation (UIItem item) {
		Show(PopUpType.Upgrade2, "Upgrade this power up for " + item.lvl2itemCost + " gold?", item);
	}
	
	public void NoFunds () {
		Show(PopUpType.NoFunds, "Not enough gold!", null);
	}
	
	// Yes button: the item closes the popup once bought, or shows NoFunds
	public void ConfirmYes () {
		// Quit leaves the window open and the record set; a None record, left after the popup was
		// closed, does nothing.
		if(popUpType == PopUpType.Quit) {
			Application.Quit();
		}
		else if(popUpType == PopUpType.Buy) {
			currentItem.BuyItem();
		}
		else if(popUpType == PopUpType.Upgrade1) {
			currentItem.UpgradeItem1();
		}
		else if(popUpType == PopUpType.Upgrade2) {
			currentItem.UpgradeItem2();
		}
	}
	
	// No button, and leaving the screen
	public void DontBuy () {
		InitPopUp(false);
	}
}
