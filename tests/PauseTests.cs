/*
 * Checks pausing during a level. Escape freezes a car sent through the garage, an NPC from the
 * enemy spawner, the HUD and the countdown, and closing the pause menu restores them. Escape does
 * nothing until ready-set-go has run, and leaving for the main menu goes through a confirm box and
 * the Loading scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
	static UIManager UI { get { return UIManager.manager; } }

	static void Escape()
	{
		Engine.KeyDown(KeyCode.Escape);
		Host.Frames(1);
	}

	[Fact]
	public void EscapePausesCarsAndNpcsAndResumeLetsThemGo()
	{
		StartLevel();
		CarGarage.carGarage.DestroyCar(CarGarage.carGarage.carLowList[0].gameObject);
		// With only low cars allowed, the next car the garage sends comes from carLowList, where
		// SendCar watches for it.
		CarChances("100,0,0,0");
		Car car = SendCar(CarGarage.carGarage.carLowList, new Vector3(200, 0, 20), new Vector3(-1, 0, 0));
		EnemySpawnManager.enemyManager.ResetAll();
		GameObject beggar = EnemySpawnManager.enemyManager.InitEnemy("Beggar");
		EnemyAI npc = beggar.GetComponent<EnemyAI>();
		npc.patrolArea = EnemySpawnManager.enemyManager.zone1;

		Escape();
		Assert.True(UI.pauseMenu.activeSelf);
		Assert.True(GameManager.isGamePaused);
		Assert.Equal(Vector3.zero, car.rigidbody.velocity);
		Assert.False(npc.navMesh.enabled || npc.enemyAnim.enabled);
		Assert.False(UI.disableHUDlist[0].activeSelf);
		string time = TimerCountDown.timeKeeper.GetComponent<UILabel>().text;
		// The timer label stays the same over three paused seconds.
		Host.Seconds(3);
		Assert.Equal(time, TimerCountDown.timeKeeper.GetComponent<UILabel>().text);

		Host.Send(UI.gameObject, "ClosePauseMenu");
		Assert.False(UI.pauseMenu.activeSelf);
		Assert.False(GameManager.isGamePaused);
		// Resuming gives the car back its velocity of forward direction times car speed.
		Assert.Equal(car.transform.forward * car.GetCarSpeed(), car.rigidbody.velocity);
		Assert.NotEqual(Vector3.zero, car.rigidbody.velocity);
		Assert.True(npc.navMesh.enabled && npc.enemyAnim.enabled);
		Assert.True(UI.disableHUDlist[0].activeSelf);
		NoErrors();
	}

	[Fact]
	public void MainMenuFromPauseAsksFirstAndEscapeWaitsForTheStart()
	{
		StartAt("LevelNeighbourhood2");
		// Before ready-set-go, escape does not open the pause menu.
		Escape();
		Assert.False(UI.pauseMenu.activeSelf);
		ReadySetGo();

		Escape();
		Host.Send(UI.gameObject, "GoToMainMenu");
		Assert.True(UI.confirmQuit.activeSelf);
		Assert.False(UI.pauseMenu.activeSelf);
		// ConfirmClose brings back the pause menu, and escape then leaves it open.
		Host.Send(UI.gameObject, "ConfirmClose");
		Assert.True(UI.pauseMenu.activeSelf);
		Assert.False(UI.confirmQuit.activeSelf);
		Escape();
		Assert.True(UI.pauseMenu.activeSelf);

		Host.Send(UI.gameObject, "GoToMainMenu");
		// After ConfirmYes, the level goes through Loading with MainMenu as its target and
		// unpauses.
		Host.Send(UI.gameObject, "ConfirmYes");
		Host.Frames(1);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("MainMenu", PlayerProfile.profileInstance.GetLoadLevelName());
		Assert.False(GameManager.isGamePaused);
		NoErrors();
	}
}
