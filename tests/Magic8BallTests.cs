/*
 * Exercises the magic 8-ball from pickup to reward: the player holds the ball, the run ends by
 * time-up, a crash or lost health, the ball screen opens, is shaken by simulated acceleration, and
 * drops a reward that a button click applies. ShakeAndDrop replays the clip events the animations
 * would send, so it needs the ball screen to be open already. The tests overwrite the reward
 * percentages on BallDrop after the screen opens to force one outcome, and most set firsTimeDrop
 * to 1, because the first test shows that the first drop is a chest item.
 */
using UnityEngine;
using Xunit;

public class Magic8BallTests : GameTest
{
	static Player P { get { return Player._playerManager; } }
	static Magic8Ball Ball { get { return UIManager.manager.magic8ballScreen.transform.Find("Magic8Ball").GetComponent<Magic8Ball>(); } }

	/// <summary>
	/// Holding the ball makes the end of a run open the ball screen before the time-up screen.
	/// </summary>
	static void HoldTheBall()
	{
		Host.Contact(P.gameObject, GameObject.Find("Magic8BallPickUp"));
		Assert.True(P.magic8Ball);
	}

	/// <summary>The ball screen opens, is shaken, rolls, stops and drops its reward, as its clips' events say.</summary>
	static BallDrop ShakeAndDrop()
	{
		Host.Send(UIManager.manager.powerupEffect.gameObject, "Magic8BallTrigger");
		Host.Frames(1);
		// Three frames of 1.5 upward acceleration count as a shake; one more frame takes the state
		// from Shaking to Stop.
		for (int i = 0; i < 3; i++) { Engine.Accelerate(new Vector3(0, 1.5f, 0)); Host.Frames(1); }
		Assert.Equal(Magic8Ball.Magic8BallState.Shaking, Ball.ballState);
		Host.Frames(1);
		Assert.Equal(Magic8Ball.Magic8BallState.Stop, Ball.ballState);
		// 2.2 seconds lets the stop clip play before its DropReward and PopUpMessage events are
		// sent by hand.
		Host.Seconds(2.2f);
		Assert.Contains("8BallStop", Ball.animation.played);
		Host.Send(Ball.gameObject, "DropReward");
		Host.Send(Ball.ball.gameObject, "PopUpMessage");
		// The last 1.2 seconds cover the wait before the continue button responds, as the
		// weak-shake test checks.
		Host.Seconds(1.2f);
		return Ball.ball;
	}

	[Fact]
	public void HeldAtTimeUpTheBallOpensAndTheFirstDropIsAChestItemThatLeavesTheGold()
	{
		PlayerPrefs.SetInt("Gold", 1000);
		StartLevel();
		DropManager.dropInstance.Bonus(40);
		// Four hits end this first run; it is played only to set a gold value, which the range
		// merely bounds because the crash costs are rolled.
		for (int i = 0; i < 4; i++) P.DamagePlayer();
		int gold = PlayerPrefs.GetInt("Gold");
		Assert.InRange(gold, 590, 990);
		// Restart reloads the level, and the second run keeps the gold left by the first.
		Host.Send(UIManager.manager.gameObject, "Restart");
		ReadySetGo();
		HoldTheBall();
		Host.Seconds(31);
		Assert.True(UIManager.manager.powerupEffect.magic8Ball.activeSelf);
		Assert.False(UIManager.manager.powerupEffect.timeupGO.activeSelf);
		BallDrop drop = ShakeAndDrop();
		Assert.Equal(BallDrop.Magic8BallType.Chest, drop.ballType);
		Assert.True(drop.chest.activeSelf);
		Assert.True(PopUpText.popUp.farewell.activeSelf);
		Assert.Contains("A gift is on the way", PopUpText.popUp.desp.text);
		// The chest gives an equipped item in slot 0 and leaves the gold as it was.
		Assert.NotEqual("0", PlayerProfile.profileInstance.currentEquip.Split(',')[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("firsTimeDrop"));
		Assert.Equal(gold, PlayerPrefs.GetInt("Gold"));

		// The click lets go of the ball and hands over to the time-up screen, and BustedEnable
		// then opens the report.
		Host.Send(drop.gameObject, "ButtonClick");
		Assert.False(P.magic8Ball);
		Assert.False(PopUpText.popUp.gameObject.activeSelf);
		Assert.True(UIManager.manager.powerupEffect.timeupGO.activeSelf);
		Host.Send(UIManager.manager.powerupEffect.gameObject, "BustedEnable");
		Assert.True(AccidentManager.accidentManager.timeUpGo.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ReviveBringsThePlayerBackIntoTheRun()
	{
		PlayerPrefs.SetInt("firsTimeDrop", 1);
		StartLevel();
		HoldTheBall();
		Host.Swipe(new Vector2(0, 1));
		Host.Frames(10);
		for (int i = 0; i < 4; i++) P.DamagePlayer();
		Assert.True(UIManager.manager.powerupEffect.magic8Ball.activeSelf);
		BallDrop drop = Ball.ball;
		drop.fortuneDropPercentage = 0;
		drop.revivePercentage = 100;
		ShakeAndDrop();
		Assert.True(PopUpText.popUp.secondRun.activeSelf);
		Host.Send(drop.gameObject, "ButtonClick");
		// After a revive, isAlive still reads false while the player stands at the origin with 4
		// HP and GameStart replays.
		Assert.False(P.isAlive());
		Assert.Equal(4, P.GetHP());
		Assert.Equal(Vector3.zero, P.transform.position);
		Assert.False(AccidentManager.accidentManager.wackedGo.activeSelf);
		Assert.Contains("GameStart", UIManager.manager.GameStartObj.animation.played);
		NoErrors();
	}

	[Fact]
	public void InsuranceFromTheBallWaivesTheCrashCosts()
	{
		PlayerPrefs.SetInt("firsTimeDrop", 1);
		PlayerPrefs.SetInt("Gold", 300);
		StartLevel();
		HoldTheBall();
		// Hitting the front of a heavy car ends the run, and two seconds let the ball screen open.
		Host.Contact(P.gameObject, CarGarage.carGarage.carHighList[0].transform.Find("Front").gameObject);
		Host.Seconds(2);
		Assert.True(UIManager.manager.powerupEffect.magic8Ball.activeSelf);
		BallDrop drop = Ball.ball;
		drop.fortuneDropPercentage = drop.revivePercentage = 0;
		drop.insurancePercentage = 100;
		ShakeAndDrop();
		Assert.True(PopUpText.popUp.insurance.activeSelf);
		Host.Send(drop.gameObject, "ButtonClick");
		Assert.Equal("Insured", AccidentManager.accidentManager.accidentCost1.text);
		// Insurance makes the report charge nothing, so gold stays at 300.
		Assert.Equal(300, PlayerPrefs.GetInt("Gold"));
		NoErrors();
	}

	[Fact]
	public void AWeakShakeDoesNotRollAndTheContinueButtonWaitsASecond()
	{
		PlayerPrefs.SetInt("firsTimeDrop", 1);
		StartLevel();
		HoldTheBall();
		UIManager.manager.powerupEffect.EnableMagic8Ball();
		Host.Send(UIManager.manager.powerupEffect.gameObject, "Magic8BallTrigger");
		Host.Frames(1);
		// A 0.5, 0.5 tilt is too weak to count as a shake, and the state stays None.
		Engine.Accelerate(new Vector3(0.5f, 0.5f, 0));
		Host.Frames(1);
		Assert.Equal(Magic8Ball.Magic8BallState.None, Ball.ballState);
		BallDrop drop = Ball.ball;
		var rewards = new System.Collections.Generic.HashSet<BallDrop.Magic8BallType>();
		// With the default odds, 200 draws reach all eight reward types; the type is set back to
		// Fortune after each draw.
		for (int i = 0; i < 200; i++) { drop.Drop(); rewards.Add(drop.ballType); drop.ballType = BallDrop.Magic8BallType.Fortune; }
		Assert.Equal(8, rewards.Count);
		drop.fortuneDropPercentage = 100;
		drop.Drop();
		Assert.Equal(BallDrop.Magic8BallType.Fortune, drop.ballType);
		Host.Send(drop.gameObject, "PopUpMessage");
		Assert.True(PopUpText.popUp.randomBakwas.activeSelf);
		// A click before the 1.2-second wait is ignored, so the ball is still held until the
		// second click.
		Host.Send(drop.gameObject, "ButtonClick");
		Assert.True(P.magic8Ball);
		Host.Seconds(1.2f);
		Host.Send(drop.gameObject, "ButtonClick");
		Assert.False(P.magic8Ball);
		NoErrors();
	}

	/// <summary>
	/// Dies holding the ball with 40 earned and forces one reward: "bonus" and "bonus1000" each get
	/// 100 percent, and any other name falls to double money.
	/// </summary>
	static BallDrop DieHoldingTheBall(string reward)
	{
		StartLevel();
		HoldTheBall();
		DropManager.dropInstance.Bonus(40);
		for (int i = 0; i < 4; i++) P.DamagePlayer();
		BallDrop drop = Ball.ball;
		drop.fortuneDropPercentage = drop.revivePercentage = drop.insurancePercentage = 0;
		drop.bonus100Percentage = reward == "bonus" ? 100 : 0;
		drop.bonus500Percentage = 0;
		drop.bonus1000Percentage = reward == "bonus1000" ? 100 : 0;
		drop.doublePercentage = 100;
		ShakeAndDrop();
		Host.Send(drop.gameObject, "ButtonClick");
		return drop;
	}

	[Fact]
	public void BonusCoinsPayIntoThisRunAndDoubleMoneyWaitsForTheNext()
	{
		PlayerPrefs.SetInt("firsTimeDrop", 1);
		DieHoldingTheBall("bonus");
		Assert.True(PopUpText.popUp.bonanza.activeSelf);
		Assert.True(AccidentManager.accidentManager.wackedGo.activeSelf);
		// The bonus is paid into this run's score, and double money has not been set.
		Assert.Equal(1040, PlayerPrefs.GetInt("HighScoreLevelNeighbourhood2"));
		Assert.Equal(0, PlayerPrefs.GetInt("isDouble"));

		Restart("LevelNeighbourhood2");
		DieHoldingTheBall("bonus1000");
		Assert.Equal(2540, PlayerPrefs.GetInt("HighScoreLevelNeighbourhood2"));

		Restart("LevelNeighbourhood2");
		BallDrop drop = DieHoldingTheBall("double");
		// Double money is saved in isDouble for the next run, and this run's report does not show
		// it.
		Assert.False(drop.double2x.activeSelf);
		Assert.True(PopUpText.popUp.twiceAsNice.activeSelf);
		Assert.False(AccidentManager.accidentManager.doublyDouble.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("isDouble"));
		NoErrors();
	}
}
