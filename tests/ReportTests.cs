/*
 * Checks the end-of-run report: time-up and crash reports, the gold they save, the best score, and
 * how insurance and double money change the sums. EarnAndCrash adds earnings, sets a power-up,
 * reports a crash by car type and asks for the car damage, after which the gold is already saved.
 * The report's labels count up over later frames, seconds or a tap, so some checks wait first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ReportTests : GameTest
{
	static AccidentManager Report { get { return AccidentManager.accidentManager; } }

	static void EarnAndCrash(int earned, Player.PowerUp powerUp, Car.CarType type)
	{
		DropManager.dropInstance.Bonus(earned);
		Player._playerManager.powerUp = powerUp;
		Report.AccidentReported(type, 50);
		Report.GetCarDamage();
	}

	[Fact]
	public void TimeUpReportSavesTheEarningsAsGoldAndTheBestScore()
	{
		PlayerPrefs.SetInt("Gold", 100);
		PlayerPrefs.SetInt("HighScoreLevelNeighbourhood2", 20);
		StartLevel();
		DropManager.dropInstance.Bonus(40);
		// Time is not up after 29 seconds, and two more seconds run the countdown to 0.
		Host.Seconds(29);
		Assert.False(UIManager.manager.powerupEffect.timeupGO.activeSelf);
		Host.Seconds(2);
		Assert.Equal("0", TimerCountDown.timeKeeper.GetComponent<UILabel>().text);
		Assert.True(UIManager.manager.powerupEffect.timeupGO.activeSelf);
		Assert.Equal("Time's up!!", UIManager.manager.powerupEffect.powerupLabel.text);
		Host.Send(UIManager.manager.powerupEffect.gameObject, "BustedEnable");
		Assert.True(Report.timeUpGo.activeSelf && Report.OverAllBG2.activeSelf && Report.tipsBG.activeSelf);
		Assert.Single(new[] { Report.tip1, Report.tip2, Report.tip3, Report.tip4, Report.tip5, Report.tip6 }, t => t.activeSelf);
		Assert.Equal("Time Up", Report.accidentText1.text);
		// 40 earned on top of 100 gold saves 140, and 40 beats the old best of 20.
		Assert.Equal(140, PlayerPrefs.GetInt("Gold"));
		Assert.Equal(40, PlayerPrefs.GetInt("HighScoreLevelNeighbourhood2"));
		Assert.Equal("40", Report.bestScoreTxt.text);
		Assert.Contains("ReportIn", UIManager.manager.accidentReport.animation.played);
		Host.Frames(10);
		Assert.Equal("40", Report.earnings.text);
		Assert.Equal("140", Report.balance.text);

		Host.Send(Report.gameObject, "Besty");
		Assert.Contains("BestScore", Report.newBest.animation.played);
		// Two TapMe events close the new-best display and its highlight.
		Host.Send(Report.newBest, "TapMe");
		Host.Send(Report.newBest, "TapMe");
		Assert.False(Report.newBest.activeSelf);
		Assert.False(UIManager.manager.highScoreEffect.activeSelf);
		NoErrors();
	}

	[Fact]
	public void CrashExpensesFollowTheCarTypeAndLeaveNoLessThanNothing()
	{
		PlayerPrefs.SetInt("Gold", 1000);
		StartLevel();
		EarnAndCrash(30, Player.PowerUp.Haste, Car.CarType.Medium);
		Host.Tap();
		Assert.Equal(AccidentManager.AccidentType.Medium, Report.accidentType);
		Assert.True(Report.reportGo.activeSelf);
		// A medium crash rolls three costs, each a multiple of 10 from -150 down to above -300,
		// with three different reasons from the medium list.
		int[] costs = { Report.accidentExpense1, Report.accidentExpense2, Report.accidentExpense3 };
		Assert.All(costs, c => Assert.True(c <= -150 && c > -300 && c % 10 == 0));
		Assert.All(new[] { Report.accidentText1.text, Report.accidentText2.text, Report.accidentText3.text }, t => Assert.Contains(t, Report.midccidentList));
		Assert.Equal(3, new[] { Report.accidentText1.text, Report.accidentText2.text, Report.accidentText3.text }.Distinct().Count());
		// 1000 gold plus 30 earned plus the negative costs is saved at once; the check on the
		// balance label follows a tap.
		Assert.Equal(1030 + costs.Sum(), PlayerPrefs.GetInt("Gold"));
		Assert.Equal((1030 + costs.Sum()).ToString(), Report.balance.text);
		Assert.Equal(costs[0].ToString(), Report.accidentCost1.text);

		Restart("LevelNeighbourhood2");
		PlayerPrefs.SetInt("Gold", 100);
		// A heavy crash on 100 gold plus 10 earned costs at least 150, so the gold is floored at
		// 0.
		EarnAndCrash(10, Player.PowerUp.Haste, Car.CarType.Heavy);
		Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
		Host.Tap();
		Assert.Equal("0", Report.balance.text);
		NoErrors();
	}

	[Fact]
	public void InsuranceWaivesTheExpensesAndDoubleMoneyPaysTheRunTwice()
	{
		PlayerPrefs.SetInt("Gold", 500);
		PlayerPrefs.SetInt("isDouble", 1);
		StartLevel();
		Report.EnableInsurance();
		// A heavy car gives the High accident type here, with SlowMo as the power-up.
		EarnAndCrash(60, Player.PowerUp.SlowMo, Car.CarType.Heavy);
		Assert.Equal(AccidentManager.AccidentType.High, Report.accidentType);
		Assert.Equal("Insured", Report.accidentCost1.text);
		Assert.True(Report.doublyDouble.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("isDouble"));
		// Double money pays the 60 twice and the crash costs are waived, so 500 becomes 620.
		Assert.Equal(500 + 60 + 60, PlayerPrefs.GetInt("Gold"));
		Host.Seconds(1);
		Assert.Equal("120", Report.earnings.text);
		Assert.Equal("620", Report.balance.text);
		Host.Tap();
		Assert.Equal("Insured", Report.accidentCost1.text);
		NoErrors();
	}
}
