// The start: runs the game's path as a player takes it, doing the engine's part, and prints what
// the screen shows at each step.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// An optional first argument is set as PlayerPrefs.path before any script starts, so every
		// prefs read and write that follows goes through it.
		if (args.Length > 0) PlayerPrefs.path = args[0];
		Scenes.Start();
		// Seconds(1) runs FrameTime frames until one second has passed, about 30, so the first
		// scene's Start, Update and coroutines get to run before anything is printed.
		Host.Seconds(1);
		Show("Splash");
		Host.Send(GameObject.Find("Splash"), "EnableGame");
		// A level load asked for during a frame only takes place at that frame's end, so scripts
		// of the new scene can Start no sooner than the next frame.
		Host.Frames(2);

		Show("Main menu");
		GameObject menu = UIManager.manager.mainMenu;
		Host.Send(menu, "Tap");
		Host.Tap();
		Host.Send(menu, "HideText");
		Host.Send(menu, "EnableHUD");
		Console.WriteLine("  gold shown: " + UIManager.manager.goldSaved.text);

		Host.Send(UIManager.manager.gameObject, "LevelSelection");
		Host.Send(menu, "PlayAnim");
		Console.WriteLine("  state: " + UIManager.manager.mainState + ", best score of level 1: " + GameObject.Find("HighScore1").GetComponent<HighScore>().text.text);
		Host.Send(UIManager.manager.gameObject, "Level1");
		Host.Frames(1);

		Show("Loading");
		Loading loading = GameObject.Find("Loading").GetComponent<Loading>();
		Console.WriteLine(loading.tips.activeSelf ? "  tip: " + loading.titleLabel.text + " - " + loading.tipLabel.text : "  the tutorial is shown");
		Host.Frames(8);
		Console.Write("  " + loading.text.text);
		Host.Seconds(1);
		Console.WriteLine(" -> play button shown: " + loading.playGameButton.activeSelf);
		Host.Send(loading.gameObject, "EnableGame");
		Host.Frames(2);

		Show("Level");
		GameObject start = UIManager.manager.GameStartObj;
		foreach (string step in new[] { "Freeze", "Ready", "Set", "Go", "Unfreeze" }) { Host.Send(start, step); Host.Frames(1); }
		Console.WriteLine("  ready, set, go: paused = " + GameManager.isGamePaused);
		GameObject player = Player._playerManager.gameObject;
		Vector3 before = player.transform.position;
		// Each Host.Swipe drags 100 pixels, past Swipe's 20-pixel dead zone, so these ask for
		// steps up, right and up, with eight frames between them.
		foreach (Vector2 dir in new[] { new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, 1) }) { Host.Swipe(dir); Host.Frames(8); }
		Console.WriteLine("  swiped from " + before + " to " + player.transform.position);
		int picked = 0;
		// 90 passes of two seconds make the three minutes printed below; picked counts every
		// contact sent to an active CoinDrop-tagged object, whether or not the game took the coin.
		for (int i = 0; i < 90; i++)
		{
			Host.Seconds(2);
			foreach (GameObject coin in GameObject.FindGameObjectsWithTag("CoinDrop")) { Host.Contact(player, coin); picked++; }
		}
		Host.Frames(60);
		Console.WriteLine("  picked " + picked + " coins in three minutes: HUD shows " + DropManager.dropInstance.labelText.text + ", timer " + TimerCountDown.timeKeeper.GetComponent<UILabel>().text);
		Host.Seconds(40);
		PowerUpEffect effect = UIManager.manager.powerupEffect;
		Console.WriteLine("  " + effect.powerupLabel.text);
		Host.Send(effect.gameObject, "ActivateChingChingChing");
		Host.Send(effect.gameObject, "BustedEnable");
		Host.Frames(2);
		Host.Tap();

		AccidentManager report = AccidentManager.accidentManager;
		Show("Report");
		Console.WriteLine("  " + report.accidentText1.text + (report.timeUpGo.activeSelf ? " (time up)" : "") + ": earned " + report.earnings.text
			+ ", balance " + report.balance.text + ", best " + report.bestScoreTxt.text);
		Console.WriteLine("  gold saved: " + PlayerPrefs.GetInt("Gold"));
		// Script exceptions are logged and passed over while frames run, so they only show up in
		// this list at the end.
		foreach (Exception e in Engine.Errors) Console.WriteLine("  error: " + e.Message);
	}

	static void Show(string step)
	{
		Console.WriteLine(step + " [scene " + Application.loadedLevelName + "]");
	}
}
