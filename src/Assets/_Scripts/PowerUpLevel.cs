/*
 * Sets the level label from the inventory at start. The level 3 check runs second, so owning both
 * names shows "Lvl 3", and owning neither leaves the label unchanged.
 */
using UnityEngine;

public class PowerUpLevel : MonoBehaviour {
	
	public string powerUplvl2Name;
	public string powerUplvl3Name;

	public UILabel lvlTxt;
	
	// Use this for initialization
	void Start () {
		if(PlayerProfile.profileInstance.invent.Contains(powerUplvl2Name)){
			lvlTxt.text =  "Lvl 2";
		}
		if(PlayerProfile.profileInstance.invent.Contains(powerUplvl3Name)){
			lvlTxt.text =  "Lvl 3";
		}
	}
}
