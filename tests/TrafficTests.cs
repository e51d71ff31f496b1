/*
 * Runs a level and checks the car pool: lanes send cars from the garage's four lists, cars react
 * to lane triggers, the cop power-up halts them, and a helmet absorbs a hit. A car counts as out
 * when its state is Running, and DestroyCar parks it in the Stop state far from the road. Most
 * tests first park every car and set the type chances, so that only the cars they send can be
 * running.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrafficTests : GameTest
{
	static List<Car> AllCars()
	{
		CarGarage g = CarGarage.carGarage;
		// ToList makes a new list, so callers can destroy cars while looping over it.
		return g.carLowList.Concat(g.carMidList).Concat(g.carHighList).Concat(g.carSpecialsList).ToList();
	}

	/// <summary>
	/// A missing child name ends in a null reference on gameObject.
	/// </summary>
	static GameObject Part(Car car, string name) { return car.transform.Find(name).gameObject; }

	static void ParkAll() { foreach (Car c in AllCars()) CarGarage.carGarage.DestroyCar(c.gameObject); }

	/// <summary>Runs the frames and counts the cars sent out, parking each at once so that none runs short.</summary>
	static int Spawned(float seconds)
	{
		int count = 0;
		// The frame count rounds up: with a FrameTime of 0.02, 2 seconds run 100 frames and 2.01
		// seconds run 101.
		for (int i = 0; i < seconds / Host.FrameTime; i++)
		{
			Host.Frames(1);
			// Each running car is counted and parked in the same frame, so it cannot be counted
			// again in a later frame.
			foreach (Car c in AllCars().Where(c => c.carState == Car.CarState.Running)) { count++; CarGarage.carGarage.DestroyCar(c.gameObject); }
		}
		return count;
	}

	[Fact]
	public void LanesSpawnCarsThatSignalAndAreParkedAtTheEnd()
	{
		StartLevel();
		Host.Seconds(5);
		List<Car> running = AllCars().Where(c => c.carState == Car.CarState.Running).ToList();
		Assert.NotEmpty(running);
		Car car = running[0];
		// A fresh car sits 2 units above one of the four lane positions.
		Assert.Contains(car.transform.position - new Vector3(0, 2, 0), new[] { 1, 2, 3, 4 }.Select(i => GameObject.Find("Lane" + i).GetComponent<LaneBehaviour>().lanePos));
		// A car heading toward negative x shows its left shadow.
		Assert.Equal(car.transform.forward.x < 0, car.shadowLeft.activeSelf);
		// The speed is compared to three decimal places and should be a fifth of the level's
		// minimum speed.
		Assert.Equal(LevelManager.levelManager.GetMinSpeed() * 0.2f, car.GetCarSpeed(), 3);
		Assert.Equal(car.transform.forward * car.GetCarSpeed(), car.rigidbody.velocity);

		GameObject lane = GameObject.Find("Lane1");
		// Front touching SignalOn shows the garage's first signal tween, and Side touching
		// SignalOff hides it.
		Host.Contact(Part(car, "Front"), lane.transform.Find("SignalOn").gameObject);
		Assert.True(CarGarage.carGarage.signalTween1.gameObject.activeSelf);
		Assert.True(CarGarage.carGarage.signalTween1.enabled);
		Host.Contact(Part(car, "Side"), lane.transform.Find("SignalOff").gameObject);
		Assert.False(CarGarage.carGarage.signalTween1.gameObject.activeSelf);
		Warning warning = lane.transform.Find("Warning").GetComponent<Warning>();
		// The close-call warning shows at once and is hidden again one second later.
		Host.Contact(Part(car, "CloseCall"), warning.gameObject);
		Assert.True(warning.signalTween.gameObject.activeSelf);
		Host.Seconds(1);
		Assert.False(warning.signalTween.gameObject.activeSelf);

		// Reaching the Destroyer parks the car: it is set to Stop and moved to (1000, 1000, 1000).
		Host.Contact(Part(car, "Front"), lane.transform.Find("Destroyer").gameObject);
		Assert.Equal(Car.CarState.Stop, car.carState);
		Assert.Equal(new Vector3(1000, 1000, 1000), car.transform.position);
		NoErrors();
	}

	[Fact]
	public void CarTypesFollowTheLevelsChances()
	{
		StartLevel();
		ParkAll();
		CarChances("100,0,0,0");
		// With chances 100,0,0,0 all twenty cars should come from the low list, and each heads
		// toward positive x, so the right shadow is on.
		for (int i = 0; i < 20; i++) CarGarage.carGarage.InitCar(new Vector3(0, 0, 40), new Vector3(1, 0, 0), 1);
		Assert.True(CarGarage.carGarage.carLowList.All(c => c.carState == Car.CarState.Running && c.shadowRight.activeSelf));
		Assert.True(AllCars().Except(CarGarage.carGarage.carLowList).All(c => c.carState == Car.CarState.Stop));
		NoErrors();
	}

	[Fact]
	public void LanesSpawnFasterAsTheLevelGoesOn()
	{
		StartLevel();
		LaneBehaviour lane = GameObject.Find("Lane1").GetComponent<LaneBehaviour>();
		// Entries 1 to 9 of Lane1's delays become 0.1 to 0.1 seconds while entry 0 is left as it
		// was, and the other lanes are switched off so every spawn comes from Lane1.
		for (int i = 1; i < 10; i++) lane.laneMinMaxList[i] = "0.1,0.1";
		foreach (int i in new[] { 2, 3, 4 }) GameObject.Find("Lane" + i).SetActive(false);
		ParkAll();
		int early = Spawned(lane.minMaxScaleDelay);
		Spawned(4);
		// The first minMaxScaleDelay seconds yield 1 to 3 cars; four seconds later, 2 seconds at
		// 0.1 per car give about 20, checked within 10 to 25.
		Assert.InRange(early, 1, 3);
		Assert.InRange(Spawned(2), 10, 25);
		NoErrors();
	}

	[Fact]
	public void CopHaltsCarsThatZoomOffOnceThePlayerLeaves()
	{
		StartLevel();
		ParkAll();
		CarChances("100,0,0,0");
		// These two parked cars are expected to be the ones the two SendCar calls put on the road,
		// in that order.
		Car front = CarGarage.carGarage.carLowList[0], behind = CarGarage.carGarage.carLowList[1];
		SendCar(CarGarage.carGarage.carLowList, new Vector3(0, 0, 40), new Vector3(-1, 0, 0));
		SendCar(CarGarage.carGarage.carLowList, new Vector3(0, 0, 40), new Vector3(-1, 0, 0));
		Assert.True(front.carState == Car.CarState.Running && behind.carState == Car.CarState.Running);
		Player._playerManager.powerUp = Player.PowerUp.Cop;
		GameObject player = Player._playerManager.gameObject;
		// With the Cop power-up, Deccel touching the player halts the front car at zero velocity,
		// and a halted car's Deccel halts the car behind it.
		Host.Contact(Part(front, "Deccel"), player);
		Assert.Equal(Car.CarState.Halt, front.carState);
		Assert.Equal(Vector3.zero, front.rigidbody.velocity);
		Host.Contact(Part(behind, "Deccel"), Part(front, "Deccel"));
		Assert.Equal(Car.CarState.Halt, behind.carState);

		// After this call with false, the car is still halted one second later and is running
		// again by 2.5 seconds, at a speed of 40 to 80.
		Host.Contact(Part(front, "Deccel"), player, false);
		Host.Seconds(1);
		Assert.Equal(Car.CarState.Halt, front.carState);
		Host.Seconds(1.5f);
		Assert.Equal(Car.CarState.Running, front.carState);
		Assert.InRange(front.GetCarSpeed(), 40, 80);
		Host.Contact(Part(behind, "Deccel"), Part(front, "Deccel"), false);
		Assert.Equal(Car.CarState.Running, behind.carState);
		NoErrors();
	}

	[Theory]
	[InlineData("bikerhelm")]
	[InlineData("gladitor")]
	public void AHelmetTakesATrucksHitThenACarSidePushesBackAndTheNextHitEndsTheRunInAnAccident(string helmet)
	{
		// The helmet is owned and equipped in the item slot, with no skin.
		PlayerPrefs.SetString("Inventory", helmet);
		PlayerPrefs.SetString("Equips", helmet + ",0");
		StartLevel();
		ParkAll();
		CarChances("0,1,99,0"); // with no mid chance the garage keeps the old mid threshold
		Car truck = SendCar(CarGarage.carGarage.carHighList, new Vector3(200, 0, 20), new Vector3(-1, 0, 0));
		// The truck's front hit uses up the helmet, leaving no item, and plays no crash animation.
		Host.Contact(Player._playerManager.gameObject, Part(truck, "Front"));
		Assert.Equal(Player.ItemsInvent.None, Player._playerManager.GetItem());
		Assert.DoesNotContain("VehicleCrash", truck.carAnim.animation.played);
		ParkAll();
		CarChances("0,100,0,0");
		Car van = SendCar(CarGarage.carGarage.carMidList, new Vector3(200, 0, 20), new Vector3(-1, 0, 0));
		// After a swipe, the van's Side contact returns the player to the origin within ten
		// frames.
		Host.Swipe(new Vector2(0, 1));
		Host.Contact(Player._playerManager.gameObject, Part(van, "Side"));
		Host.Frames(10);
		Assert.Equal(Vector3.zero, Player._playerManager.transform.position);
		// With no helmet left, the front hit plays VehicleCrash but leaves the player alive; the
		// Low accident report appears between one and two seconds later, with text from
		// lowAccidentList.
		Host.Contact(Player._playerManager.gameObject, Part(van, "Front"));
		Assert.True(Player._playerManager.isAlive());
		Assert.Contains("VehicleCrash", van.carAnim.animation.played);
		Host.Seconds(1);
		Assert.False(AccidentManager.accidentManager.reportGo.activeSelf);
		Host.Seconds(1);
		Assert.Equal(AccidentManager.AccidentType.Low, AccidentManager.accidentManager.accidentType);
		Assert.True(AccidentManager.accidentManager.reportGo.activeSelf);
		Assert.Contains(AccidentManager.accidentManager.accidentText1.text, AccidentManager.accidentManager.lowAccidentList);
		NoErrors();
	}
}
