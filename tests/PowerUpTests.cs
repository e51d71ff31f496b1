/*
 * Forces each power-up to drop, picks it up and checks its effect on the player, the move speed,
 * the HUD bars and cars sent through the garage. DropPowerUp gives the chosen kind a weight above
 * the level's powerUpPercentage and shortens the drop wait, so a drop lands within 1.1 seconds.
 * PickUp replays the clip events of the pickup screen, and the game stays paused between the first
 * and the last of them. Upgraded power-ups come from the Inventory pref set before the level
 * starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerUpTests : GameTest
{
	static Player P { get { return Player._playerManager; } }
	static UIManager UI { get { return UIManager.manager; } }

	static GameObject DropPowerUp(string name)
	{
		LevelManager level = LevelManager.levelManager;
		// One above powerUpPercentage; the MedKit, MaxPayne, Etheral and Cop weights are zero
		// unless that kind is asked for.
		int all = level.powerUpPercentage + 1;
		level.percentageOfEnergyDrink = name == "MedKit" ? all : 0;
		level.percentageOfMaxPayne = name == "MaxPayne" ? all : 0;
		level.percentageOfEtheral = name == "Etheral" ? all : 0;
		level.percentageOfCop = name == "Cop" ? all : 0;
		level.percentageOfBulk = all;
		// A one-second wait makes the drop land within the 1.1 seconds waited next.
		DropManager.dropInstance.powerUpWaitBeforeDrop = 1;
		Host.Seconds(1.1f);
		return GameObject.Find(name + "(Clone)");
	}

	/// <summary>The power-up screen's clip events: the game freezes, then the counter starts.</summary>
	static void PickUp(GameObject powerUp, bool screen = true)
	{
		Host.Contact(P.gameObject, powerUp);
		// The medkit has no pickup screen, so its tests pass false and skip the clip events.
		if (!screen) return;
		Host.Send(UI.powerupEffect.gameObject, "EnableBlackScreen");
		Assert.True(GameManager.isGamePaused);
		Host.Send(UI.powerupEffect.gameObject, "ScreenShake");
		Host.Send(UI.powerupEffect.gameObject, "EndPowerUpPickUpEffect");
		Assert.False(GameManager.isGamePaused);
	}

	static Car SendCar()
	{
		// Stops every low car and allows only low cars, then launches one from x 200 at z 20,
		// moving toward negative x.
		foreach (Car c in CarGarage.carGarage.carLowList) CarGarage.carGarage.DestroyCar(c.gameObject);
		CarChances("100,0,0,0");
		return SendCar(CarGarage.carGarage.carLowList, new Vector3(200, 0, 20), new Vector3(-1, 0, 0));
	}

	[Fact]
	public void MedkitDropsOnTheTimerHastesAndRunsOut()
	{
		StartLevel();
		GameObject medkit = DropPowerUp("MedKit");
		Assert.True(medkit.activeSelf);
		// The medkit's spot, less its 3-unit lift, is none of the coin drop locations.
		Assert.DoesNotContain(medkit.transform.localPosition - new Vector3(0, 3, 0), DropManager.dropInstance.dropLocationList);
		PickUp(medkit, false);
		Assert.False(medkit.activeSelf);
		Assert.Equal(Player.PowerUp.Haste, P.powerUp);
		// Haste raises the move speed from 160 to 170.
		Assert.Equal(170, GridMove.gridManager.moveSpeed);
		Assert.True(UI.powerUpBarAdrenaline.activeSelf);
		// The bar is about half gone after 7.5 seconds, the end warning plays by 13.5 seconds, and
		// by 15.5 seconds haste is over and the speed is back to 160.
		Host.Seconds(7.5f);
		Assert.InRange(P.powerUpBar.barSize, 0.4f, 0.6f);
		Host.Seconds(6);
		Assert.Contains("PowerUpScale", UI.powerUpBG.animation.played);
		Host.Seconds(2);
		Assert.Equal(Player.PowerUp.None, P.powerUp);
		Assert.False(UI.powerUpBarAdrenaline.activeSelf);
		Assert.Equal(160, GridMove.gridManager.moveSpeed);
		NoErrors();
	}

	[Fact]
	public void SlowMoFillsTheTimeBarAndUpgradedLastsLonger()
	{
		PlayerPrefs.SetString("Inventory", "TimeSlow");
		StartLevel();
		Host.Contact(P.gameObject, GameObject.Find("SafeZone"), false);
		PickUp(DropPowerUp("MaxPayne"));
		Assert.Equal(Player.PowerUp.SlowMo, P.powerUp);
		Assert.True(UI.powerupEffect.payneMode.activeSelf);
		Assert.True(UI.powerUpBarTimeBender.activeSelf);
		Assert.True(UI.timeSlowScreenEffect.activeSelf);
		// Upgraded slow motion still runs at 20 seconds and has ended by 31.
		Host.Seconds(20);
		Assert.Equal(Player.PowerUp.SlowMo, P.powerUp);
		Host.Seconds(11);
		Assert.Equal(Player.PowerUp.None, P.powerUp);
		Assert.False(UI.timeSlowScreenEffect.activeSelf);

		PickUp(DropPowerUp("MedKit"), false);
		Host.Seconds(7.5f);
		Assert.InRange(P.powerUpBar.barSize, 0.4f, 0.6f);
		NoErrors();
	}

	[Fact]
	public void UpgradedCopHaltsCarsForABonusOncePerCar()
	{
		PlayerPrefs.SetString("Inventory", "Copspolice+");
		StartLevel();
		PickUp(DropPowerUp("Cop"));
		Assert.True(P.cop.activeSelf && !P.player.activeSelf && UI.powerupEffect.policeMode.activeSelf);
		Car car = SendCar();
		int before = DropManager.dropInstance.GetSessionValue();
		// The car's Deccel trigger touching the police player halts the car and adds 50 to the
		// session.
		Host.Contact(car.transform.Find("Deccel").gameObject, P.gameObject);
		Assert.Equal(Car.CarState.Halt, car.carState);
		Assert.Equal(before + 50, DropManager.dropInstance.GetSessionValue());
		// A front hit on the halted car does not kill the player, and zooming and halting it again
		// pays no second bonus.
		Host.Contact(P.gameObject, car.transform.Find("Front").gameObject);
		Assert.False(P.isAlive());
		car.ZoomCar();
		car.HaltCar();
		Assert.Equal(before + 50, DropManager.dropInstance.GetSessionValue());
		NoErrors();
	}

	[Fact]
	public void HulkFlingsCarsAndTheSmashParksThem()
	{
		PlayerPrefs.SetString("Inventory", "hulk+");
		PlayerPrefs.SetInt("Highway", 1);
		StartLevel();
		PickUp(DropPowerUp("Hulk"));
		Assert.Equal(Player.PowerUp.Hulk, P.powerUp);
		Assert.True(P.hulk.activeSelf && UI.powerupEffect.bulkMode.activeSelf);
		Car car = SendCar();
		// A hulk hit flings the car and pays 100, BulkSmashCar parks the car at 1000 on every
		// axis, and a side hit on the next car pays another 100.
		Host.Contact(P.gameObject, car.transform.Find("Front").gameObject);
		Assert.False(P.isAlive());
		Assert.Contains("VehicleFlyingRight", car.carAnim.animation.played);
		Assert.Equal(Car.CarState.Stop, car.carState);
		Assert.Equal(100, DropManager.dropInstance.GetSessionValue());
		Host.Send(car.carAnim.gameObject, "BulkSmashCar");
		Assert.Equal(new Vector3(1000, 1000, 1000), car.transform.position);
		Car next = SendCar();
		Host.Contact(P.gameObject, next.transform.Find("Side").gameObject);
		Assert.Equal(Car.CarState.Stop, next.carState);
		Assert.Equal(200, DropManager.dropInstance.GetSessionValue());
		NoErrors();
	}

	[Fact]
	public void GhostPassesThroughCarsAndFliesDownAtTheEnd()
	{
		PlayerPrefs.SetInt("LevelCityStreet2", 1);
		StartLevel();
		PickUp(DropPowerUp("Etheral"));
		Assert.True(P.ethereal.activeSelf && !P.player.activeSelf && UI.powerupEffect.ghostMode.activeSelf);
		// The ghost survives a front hit; after 16 seconds it ends with FlyDown, and
		// DisableEthereal brings back the normal model.
		Host.Contact(P.gameObject, SendCar().transform.Find("Front").gameObject);
		Assert.False(P.isAlive());
		Host.Seconds(16);
		Assert.Equal(Player.PowerUp.None, P.powerUp);
		Assert.Contains("FlyDown", P.playerAnim.played);
		Host.Send(P.ethereal, "DisableEthereal");
		Assert.True(P.player.activeSelf && !P.ethereal.activeSelf);
		NoErrors();
	}
}
