using System.Linq;
using UnityEngine;
using Xunit;

public class CoinTests : GameTest
{
	static GameObject PlayerObject { get { return Player._playerManager.gameObject; } }

	static void FirstDrop(string set)
	{
		StartLevel("LevelNeighbourhood2", () => {
			LevelManager level = LevelManager.levelManager;
			level.percentageOfGold4square = set == "Gold4square" ? 101 : 0;
			level.percentageOfGoldCoin = level.percentageOfCoinBag = level.percentageOfGoldCoin3 = level.percentageOfGoldCoin4 = 0;
			level.percentageOfMix4Square = level.percentageOfMixCoin4 = level.percentageOfMixZigzag = level.percentageOfSilverCoin = 0;
			level.percentageOfSilverCoin3 = level.percentageOfSilverCoin4 = level.percentageOfSilverFoursquare = level.percentageOfSilverZigZag = 0;
			level.percentageOfWallet = 101;
		});
	}

	static GameObject[] Coins() { return GameObject.FindGameObjectsWithTag("CoinDrop"); }

	[Fact]
	public void PickupsPayTimesTheComboAndTheNextSetDropsWhenTheLastCoinGoes()
	{
		FirstDrop("Gold4square");
		DropManager drops = DropManager.dropInstance;
		GameObject set = GameObject.Find("Gold4square(Clone)");
		Assert.Equal(4, drops.dropCoinCount);
		Host.Seconds(5);
		GameObject[] coins = Coins();
		Assert.Equal(4, coins.Length);
		string timeBefore = TimerCountDown.timeKeeper.GetComponent<UILabel>().text;
		for (int i = 0; i < 3; i++) Host.Contact(PlayerObject, coins[i]);
		Assert.Equal(5 + 10 + 15, drops.GetSessionValue());
		Assert.Equal(int.Parse(timeBefore) + 6, int.Parse(TimerCountDown.timeKeeper.GetComponent<UILabel>().text));
		Assert.True(ComboText.comboManager.combo3x.activeSelf);
		Host.Contact(PlayerObject, coins[3]);
		Assert.Equal(50, drops.GetSessionValue());
		Assert.True(set.activeSelf);
		Assert.Equal(4, Coins().Length);
		Assert.Equal(4, drops.dropCoinCount);

		Host.Frames(5);
		Assert.InRange(int.Parse(drops.labelText.text), 1, 49);
		Host.Seconds(1);
		Assert.Equal("50", drops.labelText.text);
		Host.Seconds(6);
		Assert.False(ComboText.comboManager.combo3x.activeSelf);
		Assert.Equal(0, drops.dropComboCounter);
		Host.Contact(PlayerObject, Coins()[0]);
		Assert.Equal(55, drops.GetSessionValue());
		NoErrors();
	}

	[Fact]
	public void CoinSetsLandOnFreePavementOrSpecialSpots()
	{
		FirstDrop("Wallet");
		DropManager drops = DropManager.dropInstance;
		GameObject wallet = GameObject.Find("Wallet(Clone)");
		Vector3 spot = wallet.transform.localPosition;
		Vector3[] pavements = GameObject.FindGameObjectsWithTag("Pavement").Select(p => p.transform.localPosition + new Vector3(0, 6, 0)).ToArray();
		bool onPavement = pavements.Contains(spot);
		Assert.True(onPavement || drops.specialDropLocationList.Any(s => spot.y == s.transform.localPosition.y + 6));
		Assert.Equal(pavements.Length - (onPavement ? 1 : 0), drops.dropLocationList.Count);
		Host.Contact(PlayerObject, Coins()[0]);
		Assert.Equal(15, drops.GetSessionValue());

		Host.Seconds(10);
		GameObject coin = Coins()[0];
		Host.Contact(PlayerObject, coin);
		Assert.Equal(15, drops.GetSessionValue());
		Host.Send(coin.transform.Find("Coin").gameObject, "Disappear");
		Assert.True(coin.activeSelf);
		Assert.Equal(1, drops.dropCoinCount);
		NoErrors();
	}

	[Fact]
	public void AThreeMinuteRunPickingEverySetKeepsDroppingCoins()
	{
		StartLevel();
		for (int i = 0; i < 90; i++)
		{
			Host.Seconds(2);
			GameObject[] coins = Coins();
			Assert.NotEmpty(coins);
			foreach (GameObject coin in coins) Host.Contact(PlayerObject, coin);
		}
		Assert.NotEmpty(Coins());
		NoErrors();
	}

	[Fact]
	public void TenCoinsGoSuperAndANearMissPaysWithoutTheCombo()
	{
		FirstDrop("Gold4square");
		DropManager drops = DropManager.dropInstance;
		for (int i = 0; i < 12; i++) drops.CashCounter(1);
		Assert.Equal(55 + 10 + 10, drops.GetSessionValue());
		Assert.True(drops.isMaxCombo());
		Assert.True(ComboText.comboManager.combo10x.activeSelf);
		Assert.True(GridMove.gridManager.trail.enabled);

		GameObject closeCall = CarGarage.carGarage.carLowList[0].transform.Find("CloseCall").gameObject;
		Host.Contact(PlayerObject, closeCall, false);
		Assert.Equal(75 + 50, drops.GetSessionValue());
		Assert.Equal(10, drops.dropComboCounter);

		drops.ResetCombo();
		Assert.Contains("ComboAnimDrop", ComboText.comboManager.comboMulAnim.played);
		Assert.False(GridMove.gridManager.trail.enabled);
		NoErrors();
	}

	[Fact]
	public void SuctionPullsCoinsAndBreaksAfterFiftyCoins()
	{
		PlayerPrefs.SetString("Inventory", "sucker");
		PlayerPrefs.SetString("Equips", "sucker,0");
		FirstDrop("Gold4square");
		Assert.Equal(Player.ItemsInvent.Suction, Player._playerManager.GetItem());
		GameObject sucker = PlayerItems.itemManager.suctionPrefab;
		Host.Frames(1);
		Assert.Equal(PlayerObject.transform.position + new Vector3(0, 5, -10), sucker.transform.position);

		GameObject coin = Coins()[0];
		Vector3 start = coin.transform.position;
		Host.Contact(sucker, coin);
		Host.Seconds(1);
		Assert.True(Vector3.Distance(coin.transform.position, PlayerObject.transform.position) < Vector3.Distance(start, PlayerObject.transform.position));

		for (int i = 0; i < 49; i++) DropManager.dropInstance.CashCounter(1);
		Assert.Equal(Player.ItemsInvent.Suction, Player._playerManager.GetItem());
		DropManager.dropInstance.CashCounter(1);
		Assert.Equal(Player.ItemsInvent.None, Player._playerManager.GetItem());
		Assert.Null(PlayerItems.itemManager.suctionPrefab);
		Assert.DoesNotContain("sucker", PlayerPrefs.GetString("Inventory"));
		Assert.Equal("0,0", PlayerPrefs.GetString("Equips"));
		NoErrors();
	}
}
