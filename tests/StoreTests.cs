/*
 * Drives the main-menu store by sending messages to its UI objects, then checks the Gold,
 * Inventory and Equips PlayerPrefs keys, labels and button visibility. Each test seeds PlayerPrefs
 * before StartAt, so the store is built from that saved state. The helpers find a store item by
 * itemID and answer the open popup with yes. The tests cover buying, equipping items and skins,
 * power-up upgrades, and which item the pause menu shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	static UIManager UI { get { return UIManager.manager; } }

	/// <summary>
	/// First throws when no UIItem under the store has this id, so a mistyped id fails the test at
	/// the lookup.
	/// </summary>
	static UIItem Item(string id) { return UI.store.GetComponentsInTree().First(i => i.itemID == id); }

	/// <summary>
	/// Purchases and upgrades only take effect after this answer, as the unchanged gold before it
	/// shows.
	/// </summary>
	static void Yes() { Host.Send(UIPopUp.popUp.gameObject, "ConfirmYes"); }

	[Fact]
	public void BuyingAfterConfirmationTakesTheGoldSavesAndEquips()
	{
		PlayerPrefs.SetInt("Gold", 1000);
		StartAt("MainMenu");
		UIItem helm = Item("bikerhelm");
		// ConfirmBuy only opens the popup with the 500 price; gold stays at 1000 until the yes
		// answer.
		Host.Send(helm.gameObject, "ConfirmBuy");
		Assert.True(UIPopUp.popUp.popUpWindow.activeSelf);
		Assert.Contains("500", UIPopUp.popUp.popUpText.text);
		Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
		Yes();
		Assert.False(UIPopUp.popUp.popUpWindow.activeSelf);
		Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
		Assert.Equal("500", UI.goldSaved.text);
		Assert.Contains("bikerhelm", PlayerPrefs.GetString("Inventory"));
		// Equips holds item,skin: the bought helmet fills the item slot and 0 sits in the empty
		// skin slot.
		Assert.Equal("bikerhelm,0", PlayerPrefs.GetString("Equips"));
		Assert.True(helm.unEquipButton.activeSelf && helm.equipped.activeSelf);
		Assert.False(helm.buyButton.activeSelf);

		UIItem n7 = Item("n7");
		// With 500 gold left the n7 purchase is refused: the popup shows only the message, with no
		// yes button, and neither gold nor inventory changes.
		Host.Send(n7.gameObject, "ConfirmBuy");
		Assert.False(UIPopUp.popUp.yesButton.activeSelf);
		Assert.Equal("Not enough gold!", UIPopUp.popUp.popUpText.text);
		Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
		Assert.DoesNotContain("n7", PlayerPrefs.GetString("Inventory"));
		NoErrors();
	}

	[Fact]
	public void EquipButtonsSwitchBetweenOwnedItemsAndSkins()
	{
		// Inventory ids are joined with no separator, while Equips separates the item and skin
		// slots with a comma.
		PlayerPrefs.SetString("Inventory", "bikerhelmn7skinTuxedoskinzombie");
		PlayerPrefs.SetString("Equips", "bikerhelm,skinTuxedo");
		StartAt("MainMenu");
		UIItem helm = Item("bikerhelm"), n7 = Item("n7"), zombie = Item("skinzombie"), tux = Item("skinTuxedo");
		Assert.True(helm.unEquipButton.activeSelf);
		Assert.True(n7.equipButton.activeSelf);

		// Equipping n7 replaces the helmet in the item slot and leaves the skin slot alone; the
		// two items' buttons swap.
		Host.Send(n7.equipButton, "OnClick");
		Assert.Equal("n7,skinTuxedo", PlayerProfile.profileInstance.currentEquip);
		Assert.True(n7.unEquipButton.activeSelf && n7.equipped.activeSelf);
		Assert.True(helm.equipButton.activeSelf);
		Assert.False(helm.unEquipButton.activeSelf || helm.equipped.activeSelf);

		StoreTabs tabs = UI.store.GetComponent<StoreTabs>();
		Host.Send(UI.store, "SkinTab");
		Assert.True(tabs.skinPage.activeSelf && tabs.skinTabActive.activeSelf);
		Assert.False(tabs.itemPage.activeSelf || tabs.powerupPage.activeSelf);
		// One frame passes after each tab switch before a button on the new page is clicked.
		Host.Frames(1);
		Host.Send(zombie.equipButton, "OnClick");
		Assert.Equal("n7,skinzombie", PlayerPrefs.GetString("Equips"));
		Assert.True(tux.equipButton.activeSelf);

		Host.Send(UI.store, "ItemTab");
		Host.Frames(1);
		// Unequipping writes 0 into the item slot and keeps the skin.
		Host.Send(n7.unEquipButton, "OnClick");
		Assert.Equal("0,skinzombie", PlayerProfile.profileInstance.currentEquip);
		Assert.True(n7.equipButton.activeSelf);
		Assert.False(n7.unEquipButton.activeSelf || n7.equipped.activeSelf);
		NoErrors();
	}

	[Fact]
	public void PowerUpUpgradesGoToMaxedAndShowTheirLevel()
	{
		PlayerPrefs.SetInt("Gold", 1500);
		PlayerPrefs.SetInt("LevelCityStreet2", 1);
		StartAt("MainMenu");
		UIItem cop = Item("Cop");
		StoreTabs tabs = UI.store.GetComponent<StoreTabs>();
		Assert.Equal("1500", UI.store.transform.Find("MyGold").GetComponent<UILabel>().text);
		Host.Send(UI.store, "PowerTab");
		Assert.True(tabs.powerupPage.activeSelf && tabs.skinTabInActive.activeSelf);
		Assert.False(tabs.itemPage.activeSelf || tabs.skinPage.activeSelf);
		// Worked numbers: Up2 is refused at 1500; Up1 then costs 400 (1500 to 1100), Up2 costs 900
		// (1100 to 200), and the remaining 200 is too little for Up1.
		Host.Send(cop.gameObject, "ConfirmUp2");
		Assert.Equal("Not enough gold!", UIPopUp.popUp.popUpText.text);
		Host.Send(cop.gameObject, "ConfirmUp1");
		Yes();
		Assert.Equal(1100, PlayerPrefs.GetInt("Gold"));
		Assert.True(cop.lvl2Go.activeSelf);
		Host.Send(cop.gameObject, "ConfirmUp2");
		Assert.Contains("900", UIPopUp.popUp.popUpText.text);
		Yes();
		Assert.Equal(200, PlayerPrefs.GetInt("Gold"));
		Assert.True(cop.lvl3Go.activeSelf);
		Assert.Equal("Maxed!", cop.buyButton2.transform.Find("Label").GetComponent<UILabel>().text);
		Host.Send(cop.gameObject, "ConfirmUp1");
		Assert.Equal("Not enough gold!", UIPopUp.popUp.popUpText.text);

		// After the restart the item is expected to be enabled and to show level 3 and its Lvl 3
		// label.
		Restart("MainMenu");
		cop = Item("Cop");
		Host.Send(UI.store, "PowerTab");
		Host.Frames(1);
		Assert.True(cop.enableItem.activeSelf);
		Assert.True(cop.lvl3Go.activeSelf);
		Assert.Equal("Lvl 3", cop.GetComponent<PowerUpLevel>().lvlTxt.text);
		NoErrors();
	}

	[Fact]
	public void PauseMenuShowsOnlyTheEquippedItem()
	{
		PlayerPrefs.SetString("Inventory", "n7");
		PlayerPrefs.SetString("Equips", "n7,0");
		StartLevel();
		// Escape opens the pause menu, which is checked two frames later.
		Engine.KeyDown(KeyCode.Escape);
		Host.Frames(2);
		Assert.True(UI.pauseMenu.activeSelf);
		Assert.True(UI.pauseMenu.transform.Find("Equip n7").gameObject.activeSelf);
		Assert.False(UI.pauseMenu.transform.Find("Equip bikerhelm").gameObject.activeSelf);
		NoErrors();
	}
}

static class TreeExtensions
{
	/// <summary>
	/// Walks depth first from root, parent before children, taking at most one UIItem per object;
	/// Transform enumeration includes inactive children, so items on hidden tab pages are found
	/// too.
	/// </summary>
	public static System.Collections.Generic.List<UIItem> GetComponentsInTree(this GameObject root)
	{
		System.Collections.Generic.List<UIItem> found = new System.Collections.Generic.List<UIItem>();
		if (root.GetComponent<UIItem>() != null) found.Add(root.GetComponent<UIItem>());
		foreach (Transform child in root.transform) found.AddRange(child.gameObject.GetComponentsInTree());
		return found;
	}
}
