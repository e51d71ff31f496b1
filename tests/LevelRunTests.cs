/*
 * Drives a level through swipes, contacts and frame steps, then checks where the player ends up
 * and what the level manager reports. Each test either starts the level and runs the ready-set-go
 * events at once, or sends those events by hand to check what the freeze before them blocks. Every
 * swipe is followed by ten frames, which the checks treat as long enough for one 20-unit grid step
 * to finish.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelRunTests : GameTest
{
	static GameObject PlayerObject { get { return Player._playerManager.gameObject; } }
	static GameObject Ground(string name) { return GameObject.Find(name); }

	/// <summary>
	/// The position checks after each Step rely on the move having settled within these ten frames.
	/// </summary>
	static void Step(Vector2 direction)
	{
		Host.Swipe(direction);
		Host.Frames(10);
	}

	[Fact]
	public void ReadySetGoThenASwipeMovesOneGridStep()
	{
		// StartAt stops before the GameStart events, so the run has not been unfrozen yet.
		StartAt("LevelNeighbourhood2");
		Assert.Equal("Champ(Clone)", PlayerObject.name);
		Host.Send(UIManager.manager.GameStartObj, "Freeze");
		Assert.True(GameManager.isGamePaused);
		// While Freeze holds the game paused, this swipe must leave the player at the origin.
		Step(new Vector2(0, 1));
		Assert.Equal(Vector3.zero, PlayerObject.transform.position);
		foreach (string step in new[] { "Ready", "Set", "Go", "Unfreeze" }) Host.Send(UIManager.manager.GameStartObj, step);
		Assert.False(GameManager.isGamePaused);
		// Coins are dropped only once Go and Unfreeze have run.
		Assert.True(DropManager.dropInstance.dropCoinCount > 0);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("CoinDrop"));

		Step(new Vector2(0, 1));
		Assert.Equal(new Vector3(0, 0, 20), PlayerObject.transform.position);
		// A swipe that is mostly left with a small upward part counts as a move left, so x drops
		// by 20 and z stays at 20.
		Step(new Vector2(-1, 0.2f));
		Assert.Equal(new Vector3(-20, 0, 20), PlayerObject.transform.position);
		Assert.Equal(Vector2.zero, Swipe._swipe.touchPos);
		NoErrors();
	}

	[Fact]
	public void EdgesBlockObstaclesPushBackAndCloseCallsLeap()
	{
		StartLevel();
		// While the player touches the edge object Top, an upward swipe is refused; passing false
		// ends the contact, and the same swipe goes through.
		Host.Contact(PlayerObject, Ground("Top"));
		Step(new Vector2(0, 1));
		Assert.Equal(Vector3.zero, PlayerObject.transform.position);
		Host.Contact(PlayerObject, Ground("Top"), false);
		Step(new Vector2(0, 1));
		Assert.Equal(new Vector3(0, 0, 20), PlayerObject.transform.position);

		Host.Swipe(new Vector2(0, 1));
		// The obstacle is hit after the swipe starts but before any frame runs, so the player is
		// pushed back to the square it left.
		Host.Contact(PlayerObject, Ground("Obstacle"));
		Host.Frames(10);
		Assert.Equal(new Vector3(0, 0, 20), PlayerObject.transform.position);

		Host.Swipe(new Vector2(0, 1));
		// Touching a car's close-call trigger mid-move raises the speed to 280 and plays Leap;
		// once the step ends, the speed is back to 160 and the player has still moved one step to
		// z 40.
		GameObject closeCall = CarGarage.carGarage.carLowList[0].transform.Find("CloseCall").gameObject;
		Host.Contact(PlayerObject, closeCall);
		Assert.Equal(280, GridMove.gridManager.moveSpeed);
		Assert.Contains("Leap", Player._playerManager.playerAnim.played);
		Host.Frames(10);
		Assert.Equal(160, GridMove.gridManager.moveSpeed);
		Assert.Equal(new Vector3(0, 0, 40), PlayerObject.transform.position);
		NoErrors();
	}

	[Fact]
	public void EquippedSkinAndDifficultyListsShapeTheLevel()
	{
		// Equips is saved before the level starts, because the level reads it when it spawns the
		// player.
		PlayerPrefs.SetString("Equips", "0,skinzombie");
		StartLevel();
		Assert.Equal("Jombie(Clone)", PlayerObject.name);
		Assert.False(PlayerItems.itemManager.hair.activeSelf);
		LevelManager level = LevelManager.levelManager;
		// Entry 1 holds the speed range used at level number 1; at level 0 the minimum is 40.
		level.carMinMaxList[1] = "90,120";
		Assert.Equal(0, level.GetLevelNumber());
		Assert.Equal(40, level.GetMinSpeed());
		Host.Seconds(level.carDifficultyScale + 0.2f);
		Assert.Equal(1, level.GetLevelNumber());
		Assert.Equal(90, level.GetMinSpeed());
		Assert.Equal(120, level.GetMaxSpeed());
		// With a one-second scale, 6.5 more seconds take the level number from 1 to 7.
		level.carDifficultyScale = 1;
		level.coinsScale = 6;
		Host.Seconds(6.5f);
		Assert.Equal(7, level.GetLevelNumber());
		NoErrors();
	}

	[Fact]
	public void RestartFromThePauseMenuBringsThePlayerBack()
	{
		StartLevel();
		Step(new Vector2(0, 1));
		Engine.KeyDown(KeyCode.Escape);
		Host.Frames(1);
		// RestartConfirm only shows the confirm box; ConfirmYes reloads the scene, which takes two
		// frames to settle.
		Host.Send(UIManager.manager.gameObject, "RestartConfirm");
		Assert.True(UIManager.manager.confirmQuit.activeSelf);
		Host.Send(UIManager.manager.gameObject, "ConfirmYes");
		Host.Frames(2);
		Assert.Equal("LevelNeighbourhood2", Application.loadedLevelName);
		Assert.Equal(Vector3.zero, PlayerObject.transform.position);
		Assert.False(UIManager.manager.pauseMenu.activeSelf);
		Assert.False(GameManager.isGamePaused);
		Assert.True(UIManager.manager.GameStartObj.activeSelf);
		NoErrors();
	}
}
