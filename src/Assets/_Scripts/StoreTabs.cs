/*
 * Switches the store between its item, skin and power-up tabs. Each method shows its own tab's
 * active graphic and page and gives the other two tabs their inactive graphic with hidden pages.
 * After any call, exactly one tab and page are shown.
 */
using UnityEngine;

public class StoreTabs : MonoBehaviour {

	public GameObject itemTabActive;
	public GameObject itemTabInActive;
	
	public GameObject skinTabActive;
	public GameObject skinTabInActive;
	
	public GameObject powerupTabActive;
	public GameObject powerupTabInActive;
	
	public GameObject itemPage;
	public GameObject skinPage;
	public GameObject powerupPage;
	
	void Start () {
	
	}
	
	/// <summary>
	/// Every tab method sets all six tab graphics and all three pages, so the result does not
	/// depend on which tab was open before.
	/// </summary>
	public void ItemTab () { 
		
	itemTabActive.SetActive(true);
	itemTabInActive.SetActive(false);
	
	skinTabActive.SetActive(false);
	skinTabInActive.SetActive(true);
	
	powerupTabActive.SetActive(false);
	powerupTabInActive.SetActive(true);
	
	itemPage.SetActive(true);
	
	skinPage.SetActive(false);
	powerupPage.SetActive(false);
	}
	
	public void SkinTab () { 
		
	itemTabActive.SetActive(false);
	itemTabInActive.SetActive(true);
	
	skinTabActive.SetActive(true);
	skinTabInActive.SetActive(false);
	
	powerupTabActive.SetActive(false);
	powerupTabInActive.SetActive(true);
	
	itemPage.SetActive(false);
	skinPage.SetActive(true);
	
	powerupPage.SetActive(false);
	}
	
	public void PowerTab () { 
		
	itemTabActive.SetActive(false);
	itemTabInActive.SetActive(true);
	
	skinTabActive.SetActive(false);
	skinTabInActive.SetActive(true);
	
	powerupTabActive.SetActive(true);
	powerupTabInActive.SetActive(false);

	itemPage.SetActive(false);
	skinPage.SetActive(false);
	
	powerupPage.SetActive(true);
	}
}
