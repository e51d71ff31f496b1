/*
 * Tests coin drops through DropManager. FirstDrop starts LevelNeighbourhood2 with chances that
 * force the first coin set and then seeds Random. Coins are collected by contacts between the
 * player (or the sucker) and CoinDrop-tagged objects. The assertions follow the session value, the
 * combo counter and its 3x or 10x markers, the timer label, the spots where sets land, and the
 * suction item's wear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CoinTests : GameTest
{
	static GameObject PlayerObject { get { return Player._playerManager.gameObject; } }

	/// <summary>Starts a level whose first coin set is this one; Random is seeded after the level's Awake.</summary>
	static void FirstDrop(string set, int seed = 1)
	{
		StartLevel("LevelNeighbourhood2", () => {
			LevelManager level = LevelManager.levelManager;
			level.percentageOfGold4square = set == "Gold4square" ? 101 : 0;
			// Every chance but the wallet's is set to 0, and Gold4square's is set to 101 when it
			// is the set asked for.
			level.percentageOfGoldCoin = level.percentageOfCoinBag = level.percentageOfGoldCoin3 = level.percentageOfGoldCoin4 = 0;
			level.percentageOfMix4Square = level.percentageOfMixCoin4 = level.percentageOfMixZigzag = level.percentageOfSilverCoin = 0;
			level.percentageOfSilverCoin3 = level.percentageOfSilverCoin4 = level.percentageOfSilverFoursquare = level.percentageOfSilverZigZag = 0;
			level.percentageOfWallet = 101;
			Random.seed = seed;
		});
	}

	// Seeds that send the first wallet to a pavement spot, and the next one beside a special spot
	const int PavementSeed = 1, SpecialSeed = 1;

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
		// Each pickup pays 5 times the combo, which rises with each coin: 5, 10 and 15 make 30,
		// and the timer gains 6 in all.
		for (int i = 0; i < 3; i++) Host.Contact(PlayerObject, coins[i]);
		Assert.Equal(5 + 10 + 15, drops.GetSessionValue());
		Assert.Equal(int.Parse(timeBefore) + 6, int.Parse(TimerCountDown.timeKeeper.GetComponent<UILabel>().text));
		Assert.True(ComboText.comboManager.combo3x.activeSelf);
		// The last coin pays 20 (total 50); the same set object is active again with four coins,
		// as a new drop.
		Host.Contact(PlayerObject, coins[3]);
		Assert.Equal(50, drops.GetSessionValue());
		Assert.True(set.activeSelf);
		Assert.Equal(4, Coins().Length);
		Assert.Equal(4, drops.dropCoinCount);

		// The label counts up to the session value: it is within 1 to 49 after five frames and
		// reads 50 after another second.
		Host.Frames(5);
		Assert.InRange(int.Parse(drops.labelText.text), 1, 49);
		Host.Seconds(1);
		Assert.Equal("50", drops.labelText.text);
		// Six seconds without a pickup end the combo, so the next coin pays the base 5 (total 55),
		// and two more bring back 3x.
		Host.Seconds(6);
		Assert.False(ComboText.comboManager.combo3x.activeSelf);
		Assert.Equal(0, drops.dropComboCounter);
		Host.Contact(PlayerObject, Coins()[0]);
		Assert.Equal(55, drops.GetSessionValue());
		foreach (GameObject coin in Coins().Take(2)) Host.Contact(PlayerObject, coin);
		Assert.True(ComboText.comboManager.combo3x.activeSelf);
		NoErrors();
	}

	[Fact]
	public void CoinSetsLandOnAFreePavementSpotOrBesideASpecialSpot()
	{
		FirstDrop("Wallet", PavementSeed);
		DropManager drops = DropManager.dropInstance;
		Transform wallet = GameObject.Find("Wallet(Clone)").transform;
		Vector3[] pavements = GameObject.FindGameObjectsWithTag("Pavement").Select(p => p.transform.localPosition).ToArray();
		// A set stands 6 above its spot, which must be a Pavement position that is now taken out
		// of dropLocationList.
		Vector3 spot = wallet.localPosition - new Vector3(0, 6, 0);
		Assert.Contains(spot, pavements);
		Assert.DoesNotContain(spot, drops.dropLocationList);
		Assert.Equal(pavements.Length - 1, drops.dropLocationList.Count);

		Random.seed = SpecialSeed;
		Host.Contact(PlayerObject, Coins()[0]);
		Assert.Equal(15, drops.GetSessionValue());
		// Spots beside a special drop lie at (-20·mv, 6, 20) from it, with mv 1 or 3; for example,
		// (-60, 6, 20) for mv 3.
		Vector3[] besideSpecials = drops.specialDropLocationList
			.SelectMany(s => new[] { 1, 3 }.Select(mv => s.transform.localPosition + new Vector3(-20 * mv, 6, 20))).ToArray();
		Assert.Contains(wallet.localPosition, besideSpecials);
		Assert.Equal(pavements.Length - 1, drops.dropLocationList.Count);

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
		// The combo rises by one per call and stops at 10: 1+2+…+10 = 55, then 10 and 10, for 75
		// in all.
		for (int i = 0; i < 12; i++) drops.CashCounter(1);
		Assert.Equal(55 + 10 + 10, drops.GetSessionValue());
		Assert.True(drops.isMaxCombo());
		Assert.True(ComboText.comboManager.combo10x.activeSelf);
		Assert.True(GridMove.gridManager.trail.enabled);

		GameObject closeCall = CarGarage.carGarage.carLowList[0].transform.Find("CloseCall").gameObject;
		// The near miss adds a flat 50 and leaves the counter at 10.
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
		// Owning and equipping the sucker through PlayerPrefs before the level starts gives the
		// player Suction.
		PlayerPrefs.SetString("Inventory", "sucker");
		PlayerPrefs.SetString("Equips", "sucker,0");
		FirstDrop("Gold4square");
		Assert.Equal(Player.ItemsInvent.Suction, Player._playerManager.GetItem());
		GameObject sucker = PlayerItems.itemManager.suctionPrefab;
		Host.Frames(1);
		// The suction object follows the player through SmoothFollow, whose target must be the
		// player after one frame.
		Assert.Same(PlayerObject.transform, sucker.GetComponent<SmoothFollow>().target);

		GameObject coin = Coins()[0];
		Vector3 start = coin.transform.position;
		Host.Contact(sucker, coin);
		Host.Seconds(1);
		Assert.True(Vector3.Distance(coin.transform.position, PlayerObject.transform.position) < Vector3.Distance(start, PlayerObject.transform.position));

		// Forty-nine cashed coins keep the item; the fiftieth breaks it, takes sucker out of
		// Inventory and resets Equips to 0,0.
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
