/*
 * Checks the main menu's level selection: buying a locked level with gold, what happens when gold
 * falls short, and how a chosen level is handed to the Loading scene. Gold and high scores are set
 * in PlayerPrefs before StartAt, since the menu reads them when it starts. A level button leaves
 * MainMenu only once that level is unlocked and the selection is open, and the level's real name
 * is then kept by the player profile.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
	static UIManager UI { get { return UIManager.manager; } }

	/// <summary>
	/// The menu must be past its tap screen, or the LevelSelection message leaves the state at
	/// TouchScreen.
	/// </summary>
	static void OpenLevelSelection()
	{
		OpenMenu();
		Host.Send(UI.gameObject, "LevelSelection");
	}

	[Fact]
	public void UnlockingLevelTwoForGoldLetsItLoadThroughLoading()
	{
		PlayerPrefs.SetInt("Gold", 6000);
		StartAt("MainMenu");
		OpenLevelSelection();
		// Levels[0] is the second level's unlock button and Levels[1] the third's.
		UnlockLevel level2 = UI.Levels[0];
		Assert.True(level2.lockIcon.activeSelf);

		// Level 2 is still locked, so its button loads nothing.
		Host.Send(UI.gameObject, "Level2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Send(level2.gameObject, "OnClick");
		Assert.True(level2.unlockPopUp.activeSelf);
		Assert.Equal("5000", level2.costLabel.text);
		Assert.Equal(UIManager.MainMenuState.PopUp, UI.mainState);

		// Confirming with 6000 gold against a 5000 cost saves the unlock, leaves 1000 gold on
		// screen and returns the state to LevelSelection.
		Host.Send(level2.gameObject, "ConfirmUnlock");
		Assert.Equal(1, PlayerPrefs.GetInt("LevelCityStreet2"));
		Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
		Assert.Equal("1000", UI.goldSaved.text);
		Assert.False(level2.lockIcon.activeSelf);
		Assert.Equal(UIManager.MainMenuState.LevelSelection, UI.mainState);

		Host.Send(UI.gameObject, "Level2");
		// A scene load takes effect on the next frame, hence the frame before the check.
		Host.Frames(1);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("LevelCityStreet2", PlayerProfile.profileInstance.GetLoadLevelName());
		NoErrors();
	}

	[Fact]
	public void ShortGoldShowsNoFundsAndAnOpenUnlockPopupHoldsLevelSelection()
	{
		// 900 gold falls short of the 10000 cost checked below.
		PlayerPrefs.SetInt("Gold", 900);
		StartAt("MainMenu");
		OpenLevelSelection();
		UnlockLevel level3 = UI.Levels[1];
		Host.Send(level3.gameObject, "OnClick");
		Assert.Equal("10000", level3.costLabel.text);
		// While the unlock popup is open, closing the selection is ignored and the state stays
		// PopUp.
		Host.Send(UI.gameObject, "CloseLevelSelection");
		Assert.Equal(UIManager.MainMenuState.PopUp, UI.mainState);

		// With gold short, the general popup opens without its yes button and neither the unlock
		// nor the gold is saved.
		Host.Send(level3.gameObject, "ConfirmUnlock");
		Assert.Equal(0, PlayerPrefs.GetInt("Highway"));
		Assert.Equal(900, PlayerPrefs.GetInt("Gold"));
		Assert.True(UIPopUp.popUp.popUpWindow.activeSelf);
		Assert.False(UIPopUp.popUp.yesButton.activeSelf);
		Assert.True(level3.lockIcon.activeSelf);
		Host.Send(UI.gameObject, "Level3");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Host.Send(level3.gameObject, "OnClick");
		// Once PopClose hides the unlock popup, closing the selection does return to MainMenu.
		Host.Send(level3.gameObject, "PopClose");
		Assert.False(level3.unlockPopUp.activeSelf);
		Host.Send(UI.gameObject, "CloseLevelSelection");
		Assert.Equal(UIManager.MainMenuState.MainMenu, UI.mainState);
		NoErrors();
	}

	[Fact]
	public void LevelOneLoadsAndEachLevelShowsItsBestScore()
	{
		PlayerPrefs.SetInt("HighScoreLevelNeighbourhood2", 320);
		PlayerPrefs.SetInt("HighScoreHighway", 75);
		StartAt("MainMenu");
		// Each label shows its level's saved best, and the second level shows 0 because no score
		// is saved for it here.
		HighScore[] scores = { GameObject.Find("HighScore1").GetComponent<HighScore>(), GameObject.Find("HighScore2").GetComponent<HighScore>(), GameObject.Find("HighScore3").GetComponent<HighScore>() };
		Assert.Equal(new[] { "320", "0", "75" }, new[] { scores[0].text.text, scores[1].text.text, scores[2].text.text });

		// Even level one, which needs no unlock, loads nothing until the selection screen is open.
		Host.Send(UI.gameObject, "Level1");
		Host.Frames(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		OpenLevelSelection();
		Host.Send(UI.gameObject, "Level1");
		Host.Frames(1);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("LevelNeighbourhood2", PlayerProfile.profileInstance.GetLoadLevelName());
		NoErrors();
	}
}
