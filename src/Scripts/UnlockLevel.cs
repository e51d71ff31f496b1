/*
 * A locked level button: its lock icon follows a PlayerPrefs flag, and a tap during level
 * selection opens an unlock popup showing the cost. Confirming either pays the gold and sets the
 * flag, or shows UIPopUp's not-enough-gold window.
 */
using UnityEngine;

public class UnlockLevel : MonoBehaviour {
	
	// PlayerPrefs flag of the level: "LevelCityStreet2" or "Highway"
	public string levelName;
	public int unlockCost;
	
	public GameObject lockIcon;
	public GameObject unlockPopUp;
	public UILabel costLabel;
	
	void OnEnable () {
		lockIcon.SetActive(PlayerPrefs.GetInt(levelName) != 1);
	}
	
	// Tap on the level button
	void OnClick () {
		if(PlayerPrefs.GetInt(levelName) == 1 || UIManager.manager.mainState != UIManager.MainMenuState.LevelSelection) {
			return;
		}
		costLabel.text = unlockCost + string.Empty;
		unlockPopUp.SetActive(true);
		UIManager.manager.mainState = UIManager.MainMenuState.PopUp;
	}
	
	public void ConfirmUnlock () {
		int gold = PlayerProfile.profileInstance.LoadCurrentGold();
		// The popup closes and the menu state returns to LevelSelection before the outcome, so
		// NoFunds opens over level selection.
		PopClose();
		if(gold >= unlockCost) {
			PlayerProfile.profileInstance.SaveCurrentGold(gold - unlockCost);
			UIManager.manager.LoadGold();
			PlayerPrefs.SetInt(levelName, 1);
			lockIcon.SetActive(false);
			SFXHandler.sfx.Play("bought");
		}
		else {
			UIPopUp.popUp.NoFunds();
		}
	}
	
	public void PopClose () {
		if(unlockPopUp.activeSelf) {
			unlockPopUp.SetActive(false);
			UIManager.manager.mainState = UIManager.MainMenuState.LevelSelection;
		}
	}
}
