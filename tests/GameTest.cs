using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static singletons: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs the joined program from a scene of the example, with PlayerPrefs in a file of its own.</summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Each test gets its own prefs file, so saves never leak between tests.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "roadkill-test-" + Guid.NewGuid() + ".txt");

	protected GameTest()
	{
		// The engine is reset before the prefs path is set. The two statics are also set here, so
		// every test starts unpaused and out of bonus mode.
		Engine.Reset();
		PlayerPrefs.path = prefs;
		GameManager.isGamePaused = false;
		Player.bonusMode = false;
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(prefs);
	}

	/// <summary>Starts the program at a scene; a level is reached through the main menu, as in the game.</summary>
	protected static void StartAt(string scene)
	{
		// Every level is reached through the main menu, so its objects exist first; only Splash is
		// started directly.
		Scenes.Start(scene == "Splash" ? scene : "MainMenu");
		// Two frames let the scene's scripts start before anything is sent to them.
		Host.Frames(2);
		if (scene == "MainMenu" || scene == "Splash") return;
		Application.LoadLevel(scene);
		Host.Frames(2);
	}

	/// <summary>Starts a level and runs its ready-set-go, as the GameStart clip's events do.</summary>
	protected static void StartLevel(string level = "LevelNeighbourhood2", Action setUp = null)
	{
		StartAt(level);
		// setUp runs after the level loads but before ReadySetGo, so chances set there apply to
		// the first drop.
		if (setUp != null) setUp();
		ReadySetGo();
	}

	/// <summary>The GameStart clip's events, then a frame.</summary>
	protected static void ReadySetGo()
	{
		foreach (string step in new[] { "Freeze", "Ready", "Set", "Go", "Unfreeze" }) Host.Send(UIManager.manager.GameStartObj, step);
		Host.Frames(1);
	}

	/// <summary>Sets the level's car-type chances ("low,mid,high,rare") and readies the garage with them.</summary>
	protected static void CarChances(string chances)
	{
		LevelManager.levelManager.carTypeProbabilityList[0] = chances;
		CarGarage.carGarage.ReadyGarage();
	}

	/// <summary>Sends a car of this kind down lane 1 through the garage; a roll that sends none is rolled again.</summary>
	protected static Car SendCar(System.Collections.Generic.List<Car> kind, Vector3 from, Vector3 direction)
	{
		// Up to 50 rolls are tried; null means no roll sent a car of this kind.
		for (int i = 0; i < 50; i++)
		{
			// The first stopped car of the kind is picked before the roll. It counts as sent only
			// if the roll turned that same car to Running.
			Car car = kind.Find(c => c.carState == Car.CarState.Stop);
			CarGarage.carGarage.InitCar(from, direction, 1);
			if (car != null && car.carState == Car.CarState.Running) return car;
		}
		return null;
	}

	/// <summary>The main menu's intro clip lets the player tap, and the player taps to start.</summary>
	protected static void OpenMenu()
	{
		Host.Send(UIManager.manager.mainMenu, "Tap");
		Host.Tap();
	}

	/// <summary>Quits and starts the program again, as a player reopening the game.</summary>
	protected static void Restart(string scene)
	{
		Application.Quit();
		// The prefs path is kept across the reset, so saved data survives the restart as on a
		// device.
		string file = PlayerPrefs.path;
		Engine.Reset();
		PlayerPrefs.path = file;
		StartAt(scene);
	}

	protected static void NoErrors() { Assert.Empty(Engine.Errors); }
}
