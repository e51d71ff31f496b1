/*
 * Walks the program's front end: Splash handing over to MainMenu, the Loading scene showing a tip
 * or a tutorial and animating its label before it opens the level named in the player profile, and
 * the main menu's states as buttons move between screens. Buttons are pressed by sending their
 * message names to the UI manager's object. Clip events such as Tap and PlayAnim are sent by hand
 * in place of the animations that fire them. Escape is checked to close level selection first and
 * then to ask before quitting.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static UIManager UI { get { return UIManager.manager; } }

	static void Click(string button) { Host.Send(UI.gameObject, button); }

	[Fact]
	public void SplashOpensMainMenuAndLoadingOpensTheLevelAskedFor()
	{
		StartAt("Splash");
		Host.Seconds(2);
		Assert.Equal("Splash", Application.loadedLevelName);
		// Two seconds alone do not leave Splash; the EnableGame clip event does.
		Host.Send(GameObject.Find("Splash"), "EnableGame");
		Host.Frames(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// Loading reads its target from the profile, and MainMenu as the target gets a tip rather
		// than the tutorial.
		PlayerProfile.profileInstance.SetLoadLevelName("MainMenu");
		Application.LoadLevel("Loading");
		Loading loading = GameObject.Find("Loading").GetComponent<Loading>();
		Assert.True(loading.tips.activeSelf);
		Assert.False(loading.gameTutor.activeSelf);
		// The tip shown is one of the loadTips entries, each of which holds a title and a text
		// joined by a comma.
		Assert.Contains(loading.titleLabel.text + "," + loading.tipLabel.text, loading.loadTips);
		Assert.False(loading.playGameButton.activeSelf);
		// Seven frames advance the dots once.
		Host.Frames(7);
		Assert.Equal("Loading.", loading.text.text);
		Host.Seconds(1);
		Assert.True(loading.playGameButton.activeSelf);
		Assert.Equal("Loading", Application.loadedLevelName);
		// The scene waits for EnableGame even after its play button shows.
		loading.EnableGame();
		Host.Frames(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void LoadingForALevelShowsTheTutorialAndAnimatesTheDots()
	{
		StartAt("MainMenu");
		PlayerProfile.profileInstance.SetLoadLevelName("LevelNeighbourhood2");
		Application.LoadLevel("Loading");
		Loading loading = GameObject.Find("Loading").GetComponent<Loading>();
		Assert.True(loading.gameTutor.activeSelf);
		Assert.False(loading.tips.activeSelf);
		string[] seen = new string[3];
		// Every seven frames add a dot, so three rounds give one, two and then three dots.
		for (int i = 0; i < 3; i++) { Host.Frames(7); seen[i] = loading.text.text; }
		Assert.Equal(new[] { "Loading.", "Loading..", "Loading..." }, seen);
		Host.Seconds(1);
		Assert.True(loading.playGameButton.activeSelf);
		Assert.Contains("LoadOut", loading.load.played);
		Host.Send(loading.gameObject, "EnableGame");
		Host.Frames(1);
		Assert.Equal("LevelNeighbourhood2", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void FirstTapShowsSavedGoldAndButtonsMoveBetweenScreens()
	{
		PlayerPrefs.SetInt("Gold", 1234);
		StartAt("MainMenu");
		// Before the first tap the menu sits in TouchScreen, ignores LevelSelection and hides the
		// saved gold.
		Click("LevelSelection");
		Host.Tap();
		Assert.Equal(UIManager.MainMenuState.TouchScreen, UI.mainState);
		Assert.False(UI.goldSaved.enabled);

		// The intro clip's Tap event enables tapping, and the tap then moves to MainMenu, shows
		// the gold and zooms the camera out.
		Host.Send(UI.mainMenu, "Tap");
		Host.Tap();
		Assert.Equal(UIManager.MainMenuState.MainMenu, UI.mainState);
		Assert.True(UI.goldSaved.enabled);
		Assert.Equal("1234", UI.goldSaved.text);
		Assert.Contains("CameraZoomOut", UI.mainMenu.animation.played);

		Click("LevelSelection");
		Assert.Equal(UIManager.MainMenuState.LevelSelection, UI.mainState);
		// Opening level selection hides the right panel, and PlayAnim plays the second part of the
		// selection clip.
		Assert.False(UI.rightPanel.activeSelf);
		Host.Send(UI.mainMenu, "PlayAnim");
		Assert.Contains("LevelSelect2", UI.levelSelection.animation.played);
		Click("CloseLevelSelection");
		Assert.Equal(UIManager.MainMenuState.MainMenu, UI.mainState);

		Click("StoreScreen");
		Assert.Equal(UIManager.MainMenuState.Store, UI.mainState);
		Click("StoreClose");
		Assert.Equal(UIManager.MainMenuState.MainMenu, UI.mainState);
		Assert.Contains("StoreOut", UI.store.animation.played);

		Click("MilestonesOpen");
		Assert.Equal(UIManager.MainMenuState.MileStone, UI.mainState);
		Click("MilestonesClose");
		Assert.Equal(UIManager.MainMenuState.MainMenu, UI.mainState);
		// Closing milestones hides the node until MilestoneReset shows it again.
		Assert.False(UI.milestonesNode.activeSelf);
		Host.Send(UI.milestone, "MilestoneReset");
		Assert.True(UI.milestonesNode.activeSelf);

		Click("NavigateToCredits");
		Assert.Equal(UIManager.MainMenuState.Credits, UI.mainState);
		Host.Send(UI.mainMenu, "PlayAnim");
		Assert.False(UI.rightPanel.activeSelf);
		Assert.False(UI.creditsAnim.creditScreenEnter.atStart);
		Click("CloseCreditsScreen");
		Assert.True(UI.rightPanel.activeSelf);
		Assert.Equal(UIManager.MainMenuState.MainMenu, UI.mainState);
		NoErrors();
	}

	[Fact]
	public void EscapeAsksToQuitInTheMenuAndClosesLevelSelection()
	{
		StartAt("MainMenu");
		OpenMenu();
		Click("LevelSelection");
		// In level selection, escape goes back to the main menu without a popup; from the main
		// menu it opens the quit popup.
		Engine.KeyDown(KeyCode.Escape);
		Host.Frames(1);
		Assert.Equal(UIManager.MainMenuState.MainMenu, UI.mainState);
		Assert.False(UIPopUp.popUp.popUpWindow.activeSelf);

		Engine.KeyDown(KeyCode.Escape);
		Host.Frames(1);
		Assert.True(UIPopUp.popUp.popUpWindow.activeSelf);
		// DontBuy closes the popup without quitting, and only ConfirmYes asks the engine to quit.
		Host.Send(UIPopUp.popUp.gameObject, "DontBuy");
		Assert.False(UIPopUp.popUp.popUpWindow.activeSelf);
		Assert.False(Engine.QuitRequested);

		Engine.KeyDown(KeyCode.Escape);
		Host.Frames(1);
		Host.Send(UIPopUp.popUp.gameObject, "ConfirmYes");
		Assert.True(Engine.QuitRequested);
		NoErrors();
	}
}
