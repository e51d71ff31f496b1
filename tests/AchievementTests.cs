/*
 * Checks milestone unlocking. A level is started, and progress comes either from player contacts
 * with a low car's CloseCall trigger or straight from PlayerProfile.SetSessionProgress. The
 * assertions read the popup's text, its bronze, silver or gold object and the number of
 * MilestonePopup clips played. Two tests then rebuild the MainMenu scene, one by Restart and one
 * by Engine.Reset with the PlayerPrefs path carried over, to see what the menu shows from saved
 * progress.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	/// <summary>
	/// The stub Animation only records clip names, so this count is how often a milestone popup was
	/// shown.
	/// </summary>
	static int Popups() { return UIManager.manager.triggerAchievemnt.anim.played.Count(c => c == "MilestonePopup"); }

	[Fact]
	public void NearMissesUnlockTheMilestoneOnceAndItSurvivesARestart()
	{
		StartLevel();
		GameObject player = Player._playerManager.gameObject;
		GameObject closeCall = CarGarage.carGarage.carLowList[0].transform.Find("CloseCall").gameObject;
		// Four near misses, passed with enter false, stay below the threshold; the fifth shows one
		// popup, and a sixth must not show another.
		for (int i = 0; i < 4; i++) Host.Contact(player, closeCall, false);
		Assert.Equal(0, Popups());
		Host.Contact(player, closeCall, false);
		Assert.Equal(1, Popups());
		Assert.Equal("Nick of time", UIManager.manager.triggerAchievemnt.text.text);
		Assert.True(UIManager.manager.triggerAchievemnt.bronze.activeSelf);
		Host.Contact(player, closeCall, false);
		Assert.Equal(1, Popups());
		Assert.Equal(1, PlayerProfile.profileInstance.GetAchievementCount());

		Restart("MainMenu");
		Assert.Equal("1/41", GameObject.Find("Count").GetComponent<UILabel>().text);
		MilestoneObject nick = UIManager.manager.milestoneList[0], shiny = UIManager.manager.milestoneList[1];
		Assert.False(nick.ifLocked.activeSelf);
		Assert.True(nick.headerGO.activeSelf && nick.labelGO.activeSelf);
		Assert.True(shiny.ifLocked.activeSelf);
		Assert.False(shiny.headerGO.activeSelf);
		NoErrors();
	}

	[Fact]
	public void CountsPerLevelOverallAndSessionRunHaveTheirOwnThresholds()
	{
		StartLevel();
		PlayerProfile profile = PlayerProfile.profileInstance;
		// Fourteen calls keep closeCall on LevelCityStreet2 at 0, and the fifteenth unlocks it; an
		// empty level name, as for salute, is an overall count.
		for (int i = 0; i < 14; i++) profile.SetSessionProgress("closeCall", "LevelCityStreet2", 1);
		Assert.Equal(0, profile.GetAchievement("closeCall", "LevelCityStreet2"));
		profile.SetSessionProgress("closeCall", "LevelCityStreet2", 1);
		Assert.Equal(1, profile.GetAchievement("closeCall", "LevelCityStreet2"));
		Assert.True(UIManager.manager.triggerAchievemnt.silver.activeSelf);

		profile.SetSessionProgress("salute", string.Empty, 1);
		Assert.Equal("Bad to the bone", UIManager.manager.triggerAchievemnt.text.text);
		Assert.True(UIManager.manager.triggerAchievemnt.gold.activeSelf);

		for (int i = 0; i < 29; i++) profile.SetSessionProgress("bashCar", "LevelNeighbourhood2", 1);
		Assert.Equal(1, profile.GetAchievement("bashCar", "LevelNeighbourhood2"));
		// After ResetSessionProgress, the run key SR is still 0 after one call and is unlocked
		// after thirty; four milestones are then unlocked.
		profile.ResetSessionProgress();
		profile.SetSessionProgress("bashCar", "LevelNeighbourhood2", 1);
		Assert.Equal(0, profile.GetAchievement("bashCar", "SR"));
		for (int i = 0; i < 29; i++) profile.SetSessionProgress("bashCar", "LevelNeighbourhood2", 1);
		Assert.Equal(1, profile.GetAchievement("bashCar", "SR"));
		Assert.Equal("The Great Bash", UIManager.manager.triggerAchievemnt.text.text);
		Assert.Equal(4, profile.GetAchievementCount());

		for (int i = 0; i < 9; i++) profile.SetSessionProgress("medKits", "LevelNeighbourhood2", 1);
		Assert.Equal(0, profile.GetAchievement("medKits", string.Empty));
		profile.SetSessionProgress("medKits", "LevelNeighbourhood2", 1);
		Assert.Equal(1, profile.GetAchievement("medKits", string.Empty));
		NoErrors();
	}

	[Fact]
	public void MilestoneProgressShowsTheCountSavedWhenTheGamePaused()
	{
		StartLevel();
		for (int i = 0; i < 7; i++) PlayerProfile.profileInstance.SetSessionProgress("silverCoins", "LevelNeighbourhood2", 1);
		Engine.Pause(true);
		// The path is saved before Engine.Reset and put back after it, so the menu reads the file
		// written before the reset; it shows 7/50 silver coins yet 0/41 milestones.
		string file = PlayerPrefs.path;
		Engine.Reset();
		PlayerPrefs.path = file;
		StartAt("MainMenu");
		Assert.Equal("7/50", GameObject.Find("SilverProgress").GetComponent<UILabel>().text);
		Assert.Equal("0/41", GameObject.Find("Count").GetComponent<UILabel>().text);
		NoErrors();
	}
}
